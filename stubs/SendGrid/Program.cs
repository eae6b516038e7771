// Stand-in for SendGrid's mail server (not the real service): it takes only POST /v3/mail/send,
// writes each message of the request as an .eml file into its PickupDirectory (default "emails")
// and answers 202 Accepted with an empty body. No key is checked and nothing is delivered.
using System.Net.Mail;
using System.Text.Json.Nodes;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseUrls(builder.Configuration["urls"] ?? "http://127.0.0.1:5025");
var app = builder.Build();

app.MapPost("/v3/mail/send", async (HttpRequest request) =>
{
    var corpo = (await JsonNode.ParseAsync(request.Body))!;
    string? Conteudo(string tipo) => (string?)corpo["content"]?.AsArray().FirstOrDefault(c => (string?)c!["type"] == tipo)?["value"];
    using var smtp = new SmtpClient
    {
        DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory,
        PickupDirectoryLocation = Directory.CreateDirectory(Path.GetFullPath(app.Configuration["PickupDirectory"] ?? "emails")).FullName
    };
    foreach (var personalizacao in corpo["personalizations"]!.AsArray())
    {
        using var mensagem = new MailMessage { From = Endereco(corpo["from"]!), Subject = (string?)(personalizacao!["subject"] ?? corpo["subject"]), Body = Conteudo("text/plain") };
        foreach (var para in personalizacao["to"]!.AsArray()) mensagem.To.Add(Endereco(para!));
        if (Conteudo("text/html") is { } html) mensagem.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(html, null, "text/html"));
        await smtp.SendMailAsync(mensagem);
    }
    return Results.Accepted();
});

app.Run();

static MailAddress Endereco(JsonNode endereco) => new((string)endereco["email"]!, (string?)endereco["name"]);

public partial class Program { }
