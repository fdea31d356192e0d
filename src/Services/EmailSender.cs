/*
 * Sends outgoing mail over SMTP, reading host, port, user and password from the Email section of
 * configuration. Each call builds one HTML message to the given address, opens a new SMTP client
 * with SSL and explicit credentials, and sends synchronously. It then returns an already completed
 * task, so an SMTP failure surfaces as an exception thrown by the call itself.
 */
using Microsoft.AspNetCore.Identity.UI.Services;
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;

namespace zalvono.Services
{
    public class EmailSender : IEmailSender
    {
        private readonly IConfiguration _configuration;

        public EmailSender(IConfiguration configuration)
        {
            _configuration = configuration;
        }

        public Task SendEmailAsync(string email, string subject, string htmlMessage)
        {
            using (MailMessage mail = new MailMessage())
            {
                // The recipient address is also used as its display name.
                mail.To.Add(new MailAddress(email,email));
                mail.From = new MailAddress("acesso@mailer.example", "Agenda Online");
                mail.Subject = subject;
                mail.Body = htmlMessage;
                mail.IsBodyHtml = true;
                // GetValue<int> yields 0 when Email:Port is absent from configuration.
                using (SmtpClient smtp = new SmtpClient(_configuration["Email:Host"], _configuration.GetValue<int>("Email:Port")))
                {
                    smtp.UseDefaultCredentials = false;
                    smtp.Credentials = new NetworkCredential(_configuration["Email:User"], _configuration["Email:Password"]);
                    smtp.EnableSsl = true;
                    smtp.Send(mail);
                }
            }

            return Task.CompletedTask;
        }
    }
}
