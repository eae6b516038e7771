using System.Net;
using System.Net.Mail;

namespace GarteVex.SisUtil.Email
{
    /// <summary>
    /// Sends the program's e-mails through the "Email" settings (appsettings.json or the
    /// environment, e.g. Email__Host). With Email:PickupDirectory set, each message is written
    /// there as an .eml file instead of going over the network.
    /// </summary>
    public static class ServicoEmail
    {
        public static IConfiguration? Configuracao { get; set; }

        public static async Task EnviaEmailAsync(string email, string name, string subject, string html)
        {
            var config = Configuracao?.GetSection("Email");
            using var mensagem = new MailMessage(new MailAddress(config?["Remetente"] ?? "naoresponda@gartevex.local", "GarteVex"), new MailAddress(email, name))
            {
                Subject = subject,
                Body = html,
                IsBodyHtml = true
            };
            using var smtp = new SmtpClient(config?["Host"] ?? "localhost", int.TryParse(config?["Porta"], out var porta) ? porta : 25);
            var pasta = config?["PickupDirectory"];
            if (!string.IsNullOrEmpty(pasta))
            {
                smtp.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                smtp.PickupDirectoryLocation = Directory.CreateDirectory(Path.GetFullPath(pasta)).FullName;
            }
            else if (!string.IsNullOrEmpty(config?["Usuario"]))
            {
                smtp.EnableSsl = true;
                smtp.Credentials = new NetworkCredential(config["Usuario"], config["Senha"]);
            }
            await smtp.SendMailAsync(mensagem);
        }
    }
}
