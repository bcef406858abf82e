/*
 * Renders the contact card of the public site and sends what a visitor types to the injected
 * feedback service. BuildRenderTree lays out the section and nests an EditForm bound to the
 * formData field, with four inputs bound to its Name, Email, Phone and Message and a validation
 * message under each. When validation passes, the form calls HandleSubmit. On success it saves the
 * contact, stores a thank-you text and swaps in a fresh model, so the next render shows an alert
 * and an empty form. On failure the typed values stay and no alert is shown.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Evlalix.Model.Interfaces.Feedback;
using Evlalix.Model.Models.Feedback;

namespace Evlalix.Web.Client.Layout.PublicSite.Components
{
    public class ContactSection: ComponentBase
    {
        /// <summary>
        /// The bound model. HandleSubmit replaces this instance after a successful save. The
        /// binding lambdas below read this field each time they run, so they write into whatever
        /// instance is current.
        /// </summary>
        private SimpleContact formData = new();   // Holds the form input
        /// <summary>
        /// Empty means no alert is rendered. Only HandleSubmit sets it: to the thank-you text on
        /// success, and back to empty on failure.
        /// </summary>
        private string responseMessage = string.Empty; // Holds the response message
        /// <summary>
        /// Flags for the outcome of the last submit, set by HandleSubmit. Both are false before the
        /// first attempt, and exactly one is true after any attempt.
        /// </summary>
        private bool submitSuccess;
        private bool submitError;

        [Inject] private IFeedbackService feedback { get; set; } = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The renderer uses sequence numbers to match frames between renders. Each one must
            // stay a fixed constant on its line and increase in source order within this builder.
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "class", "py-5 bg-light");
            builder.AddAttribute(2, "id", "contact");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "container px-5 my-5");
            builder.AddMarkupContent(5, "<div class=\"text-center mb-5\"><div class=\"feature bg-primary bg-gradient text-white rounded-3 mb-3 d-flex justify-content-center align-items-center\"><i class=\"bi bi-envelope fs-3\"></i></div>\r\n            <h2 class=\"fw-bolder\">Contact Us</h2>\r\n            <p class=\"lead mb-0\">We'd love to hear from you!</p></div>\r\n        ");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "row gx-5 justify-content-center");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "col-lg-6");
            builder.OpenElement(10, "div");
            builder.AddAttribute(11, "class", "card mt-3");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "card-body");

            builder.OpenComponent<EditForm>(14);
            builder.AddComponentParameter(15, "Model", formData);
            // OnValidSubmit fires only after validation finds no errors. Because the callback's
            // receiver is this component, it re-renders once HandleSubmit's task completes. That
            // re-render is what makes the alert and the reset form appear without a
            // StateHasChanged call.
            builder.AddComponentParameter(16, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, HandleSubmit));
            builder.AddAttribute(17, "ChildContent", (RenderFragment<EditContext>)(context => form =>
            {
                // Without this validator the data annotations on SimpleContact are not checked,
                // and OnValidSubmit would run for any input. The summary that follows lists every
                // current message in one place.
                form.OpenComponent<DataAnnotationsValidator>(18);
                form.CloseComponent();
                form.AddMarkupContent(19, "\r\n                            ");
                form.OpenComponent<ValidationSummary>(20);
                form.CloseComponent();
                form.AddMarkupContent(21, "\r\n\r\n                            ");

                // Name
                form.OpenElement(22, "div");
                form.AddAttribute(23, "class", "form-floating mb-3");
                form.OpenComponent<InputText>(24);
                // InputText does not declare id, class, placeholder or type as parameters. It
                // captures them as extra attributes and copies them onto the rendered input
                // element.
                form.AddComponentParameter(25, "id", "name");
                form.AddComponentParameter(26, "class", "form-control");
                form.AddComponentParameter(27, "placeholder", "Enter your name");
                // Value, ValueChanged and ValueExpression together form a two-way binding. The
                // input shows Value and writes edits back through ValueChanged. It uses
                // ValueExpression to identify the field whose validation state and CSS classes it
                // reflects, and InputText throws if ValueExpression is missing.
                form.AddComponentParameter(28, "Value", formData.Name);
                form.AddComponentParameter(29, "ValueChanged", EventCallback.Factory.Create<string>(this, value => formData.Name = value));
                form.AddComponentParameter(30, "ValueExpression", (Expression<Func<string>>)(() => formData.Name));
                form.CloseComponent();
                form.AddMarkupContent(31, "\r\n                                ");
                form.AddMarkupContent(32, "<label for=\"name\" class=\"form-label\">Name</label>\r\n                                ");
                // For must point at the same property as the input's ValueExpression, or this
                // element shows no messages for the field.
                form.OpenComponent<ValidationMessage<string>>(33);
                form.AddComponentParameter(34, "For", (Expression<Func<string>>)(() => formData.Name));
                form.CloseComponent();
                form.CloseElement();
                form.AddMarkupContent(35, "\r\n\r\n                            ");

                // Email
                form.OpenElement(36, "div");
                form.AddAttribute(37, "class", "form-floating mb-3");
                form.OpenComponent<InputText>(38);
                form.AddComponentParameter(39, "id", "email");
                form.AddComponentParameter(40, "type", "email");
                form.AddComponentParameter(41, "class", "form-control");
                form.AddComponentParameter(42, "placeholder", "Enter your email");
                form.AddComponentParameter(43, "Value", formData.Email);
                form.AddComponentParameter(44, "ValueChanged", EventCallback.Factory.Create<string>(this, value => formData.Email = value));
                form.AddComponentParameter(45, "ValueExpression", (Expression<Func<string>>)(() => formData.Email));
                form.CloseComponent();
                form.AddMarkupContent(46, "\r\n                                ");
                form.AddMarkupContent(47, "<label for=\"email\" class=\"form-label\">Email address</label>\r\n                                ");
                form.OpenComponent<ValidationMessage<string>>(48);
                form.AddComponentParameter(49, "For", (Expression<Func<string>>)(() => formData.Email));
                form.CloseComponent();
                form.CloseElement();
                form.AddMarkupContent(50, "\r\n\r\n                            ");

                // Phone
                form.OpenElement(51, "div");
                form.AddAttribute(52, "class", "form-floating mb-3");
                form.OpenComponent<InputText>(53);
                form.AddComponentParameter(54, "id", "phone");
                form.AddComponentParameter(55, "type", "tel");
                form.AddComponentParameter(56, "class", "form-control");
                form.AddComponentParameter(57, "placeholder", "(123) 456-7890");
                form.AddComponentParameter(58, "Value", formData.Phone);
                form.AddComponentParameter(59, "ValueChanged", EventCallback.Factory.Create<string>(this, value => formData.Phone = value));
                form.AddComponentParameter(60, "ValueExpression", (Expression<Func<string>>)(() => formData.Phone));
                form.CloseComponent();
                form.AddMarkupContent(61, "\r\n                                ");
                form.AddMarkupContent(62, "<label for=\"phone\" class=\"form-label\">Phone</label>\r\n                                ");
                form.OpenComponent<ValidationMessage<string>>(63);
                form.AddComponentParameter(64, "For", (Expression<Func<string>>)(() => formData.Phone));
                form.CloseComponent();
                form.CloseElement();
                form.AddMarkupContent(65, "\r\n\r\n                            ");

                // Message
                form.OpenElement(66, "div");
                form.AddAttribute(67, "class", "form-floating mb-3");
                // Binds the same way as the inputs above but renders a textarea. The
                // floating-label style gives controls a fixed height, so the inline height is what
                // gives the message box room.
                form.OpenComponent<InputTextArea>(68);
                form.AddComponentParameter(69, "id", "message");
                form.AddComponentParameter(70, "class", "form-control");
                form.AddComponentParameter(71, "rows", "4");
                form.AddComponentParameter(72, "placeholder", "Enter your message");
                form.AddComponentParameter(73, "style", "height: 10rem;");
                form.AddComponentParameter(74, "Value", formData.Message);
                form.AddComponentParameter(75, "ValueChanged", EventCallback.Factory.Create<string>(this, value => formData.Message = value));
                form.AddComponentParameter(76, "ValueExpression", (Expression<Func<string>>)(() => formData.Message));
                form.CloseComponent();
                form.AddMarkupContent(77, "\r\n                                ");
                form.AddMarkupContent(78, "<label for=\"message\" class=\"form-label\">Message</label>\r\n                                ");
                form.OpenComponent<ValidationMessage<string>>(79);
                form.AddComponentParameter(80, "For", (Expression<Func<string>>)(() => formData.Message));
                form.CloseComponent();
                form.CloseElement();
                form.AddMarkupContent(81, "\r\n\r\n                            ");

                // A plain submit button inside the form. Clicking it makes EditForm validate, and
                // OnValidSubmit runs only if no field has errors.
                form.AddMarkupContent(82, "<button type=\"submit\" class=\"btn btn-primary\">Submit</button>");
            }));
            builder.CloseComponent();

            if (!string.IsNullOrEmpty(responseMessage))
            {
                builder.OpenElement(83, "div");
                builder.AddAttribute(84, "class", "mt-3 alert alert-success");
                builder.AddAttribute(85, "role", "alert");
                builder.AddContent(86, responseMessage);
                builder.CloseElement();
            }

            // Six closes, one for the section and one for each of the five divs opened above,
            // working from the card body outward. Adding a wrapper element above means adding a
            // close here too.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        // Form submit handler
        private async Task HandleSubmit()
        {
            try
            {
                // Any exception thrown by the save lands in the catch below, with formData left as
                // typed.
                await feedback.SaveContact(formData);
                submitSuccess = true;
                submitError = false;
              
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // Not sent: no thanks, and the form keeps what was typed so it can be sent again.
                submitSuccess = false;
                submitError = true;
                responseMessage = string.Empty;
                // Returning here skips both the thank-you text and the reset below.
                return;
            }


            // Display a response message after form submission
            responseMessage = $"Thank you for your feedback, {formData.Name}!";
            // A new instance reaches EditForm as a new Model, which makes it create a fresh
            // EditContext. The inputs then come back empty and earlier validation messages are
            // dropped.
            formData = new SimpleContact(); // Resets the form
        }
    }
}
