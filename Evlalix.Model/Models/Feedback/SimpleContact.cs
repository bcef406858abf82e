using System.ComponentModel.DataAnnotations;

namespace Evlalix.Model.Models.Feedback
{
    /// <summary>
    /// Message sent through the contact form; the annotations give the form its validation
    /// messages.
    /// </summary>
    public class SimpleContact
    {
        [Required(ErrorMessage = "Please enter your name.")]
        public string Name { get; set; }

        [Required(ErrorMessage = "Please enter your email.")]
        [EmailAddress(ErrorMessage = "Please enter a valid email.")]
        public string Email { get; set; }

        [Required(ErrorMessage = "Please enter your phone.")]
        [Phone(ErrorMessage = "Please enter a valid phone.")]
        public string Phone { get; set; }

        [Required(ErrorMessage = "Please enter your message.")]
        public string Message { get; set; }
    }
}
