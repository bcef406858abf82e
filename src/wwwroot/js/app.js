// Browser functions the app calls through JS interop.

// Offers the base64 content as a download named fileName.
window.saveAsFile = function (fileName, base64) {
    const link = document.createElement('a');
    link.download = fileName;
    link.href = 'data:application/octet-stream;base64,' + base64;
    document.body.appendChild(link);
    link.click();
    link.remove();
};

// What the browser tells about itself. The address would need an outside echo service, so it
// stays empty.
window.getClientIpAndDeviceInfo = function () {
    return {
        ipAddress: '',
        userAgent: navigator.userAgent,
        platform: navigator.platform,
        language: navigator.language,
        languages: Array.from(navigator.languages || [])
    };
};

// Tells .NET when the window crosses the mobile width.
window.resizeHandler = {
    isMobile: function () {
        return window.innerWidth < 768;
    },
    initialize: function (dotNetRef) {
        const onResize = function () {
            dotNetRef.invokeMethodAsync('SetIsMobile', window.resizeHandler.isMobile());
        };
        window.addEventListener('resize', onResize);
        return {
            dispose: function () {
                window.removeEventListener('resize', onResize);
            }
        };
    }
};
