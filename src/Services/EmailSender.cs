using Microsoft.AspNetCore.Identity.UI.Services;
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;

namespace zalvono.Services
{
    public class EmailSender : IEmailSender
    {
        public Task SendEmailAsync(string email, string subject, string htmlMessage)
        {
            using (MailMessage mail = new MailMessage())
            {
                mail.To.Add(new MailAddress(email,email));
                mail.From = new MailAddress("acesso@mailer.example", "Agenda Online");
                mail.Subject = subject;
                mail.Body = htmlMessage;
                mail.IsBodyHtml = true;
                using (SmtpClient smtp = new SmtpClient("smtp.titan.email", 587))
                {
                    smtp.Port = 587;
                    smtp.UseDefaultCredentials = false;
                    smtp.Credentials = new NetworkCredential("acesso@mailer.example", "<SMTP_PASSWORD>");
                    smtp.EnableSsl = true;
                    smtp.Send(mail);
                }
            }

            return Task.CompletedTask;
        }
    }
}
