/*
 * Handles account flows on ASP.NET Core Identity: login, registration with email confirmation, and
 * issuing signed JWTs. Small endpoints also echo the caller's authentication state or roles. Login
 * runs PasswordSignInAsync, then refuses accounts that are not confirmed. GerarJwt then builds the
 * token from the user's stored claims, roles and permission claims. Registration creates the user
 * unconfirmed and emails a link carrying a confirmation token back to confirmar-conta, which
 * completes confirmation. Token settings come from AppSettings through IOptions: secret, issuer,
 * audience and lifetime in hours.
 */
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Extensions.Options;
using GarteVex.DataContext.Configurations;
using Microsoft.AspNetCore.OData.Query;
using System.Security.Claims;
using System.IdentityModel.Tokens.Jwt;
using System.Text;
using GarteVex.Domain.Models;
using GarteVex.Application.ModelView;
using GarteVex.SisUtil.Email;
using SendGrid.Helpers.Mail;
using SendGrid;
using System.Collections.Specialized;
using System.Web;

namespace GarteVex.Controllers;

/// <summary>
/// EnableQuery on the class applies to every action here, so OData query-string options can shape
/// the data an action returns.
/// </summary>
[EnableQuery]
[Route("api/[controller]")]
[ApiController]
[ApiExplorerSettings(GroupName = "Autenticacao-v1")]
public class HomeController : ControllerBase
{
    private readonly SignInManager<User> _signInManager;
    private readonly UserManager<User> _userManager;
    /// <summary>
    /// IOptions.Value is a fixed snapshot, so a configuration reload does not reach these settings.
    /// </summary>
    private readonly AppSettings _appSettings;

    public HomeController(SignInManager<User> signInManager,
                          UserManager<User> userManager,
                          IOptions<AppSettings> appSettings)
    {
        _signInManager = signInManager;
        _userManager = userManager;
        _appSettings = appSettings.Value;
    }

    [HttpPost]
    [Route("login")]
    public async Task<ActionResult<dynamic>> Authenticate([FromBody] LoginUserViewModel model)
    {
        if (!ModelState.IsValid)
            return BadRequest(ModelState);

        // Passing true for lockoutOnFailure makes each wrong password count toward Identity
        // lockout. Passing false for isPersistent means the sign-in cookie does not outlive the
        // browser session.
        var result = await _signInManager.PasswordSignInAsync(model.Email, model.Password, false, true);
        if (result.Succeeded)
        {
            // The lookup is by email, while sign-in matched on user name. The two agree because
            // Registrar sets UserName to the email, which is what the null-forgiving access relies
            // on.
            var user = await _userManager.FindByEmailAsync(model.Email);
            // This rejects unconfirmed accounts even when Identity's own sign-in options would let
            // them through.
            if (!user!.EmailConfirmed)
            {
                return BadRequest("Usuário bloqueado. Confirme sua Conta.");
            }

            var token = await GerarJwt(user.Email!);
            // The response body carries the user name, the email and the LoginResponseViewModel
            // built by GerarJwt.
            return new
            {
                User = new { user.UserName, user.Email },
                Token = token
            };
        }

        // Set when this attempt triggered lockout or the account was already locked.
        if (result.IsLockedOut)
            return BadRequest("Usuário bloqueado. Tente novamente mais tarde.");
        
        // IsNotAllowed reflects Identity's sign-in requirements, such as a confirmed email or
        // phone, when those options are on.
        if (result.IsNotAllowed)
            return BadRequest("Login não permitido para este usuário. Verifique sua conta.");

        // Unknown users and wrong passwords get the same message.
        return BadRequest("Usuário ou senha incorretos.");
    }

    /// <summary>
    /// Sends one fixed test message through a SendGrid client and returns SendGrid's response
    /// object as the body.
    /// </summary>
    [HttpPost("testar-email")]
    public async Task<ActionResult> TestarEmail()
    {
        var apiKey = "YOUR_SENDGRID_API_KEY";
        // The host is read from the Email:SendGridHost key. The null-conditional passes null when
        // ServicoEmail.Configuracao is not set.
        var client = new SendGridClient(apiKey, ServicoEmail.Configuracao?["Email:SendGridHost"]);
        var from = new EmailAddress("remetente@mail.example", "Example User");
        var subject = "Sending with SendGrid is Fun";
        var to = new EmailAddress("destinatario@mail.example", "Example User");
        var plainTextContent = "and easy to do anywhere, even with C#";
        var htmlContent = "<strong>and easy to do anywhere, even with C#</strong>";
        var msg = MailHelper.CreateSingleEmail(from, to, subject, plainTextContent, htmlContent);
        var response = await client.SendEmailAsync(msg);

        return Ok(response);
    }

    [HttpPost("nova-conta")]
    public async Task<ActionResult> Registrar([FromBody] RegisterUserViewModel registerUser)
    {
        if (!ModelState.IsValid) return BadRequest(ModelState);

        // Empresa gets fixed text, and UserName copies Email so that login by email works.
        // EmailConfirmed starts false, so Authenticate refuses the account until the link is used.
        var user = new User
        {
            Nome = registerUser.Name,
            Empresa = "Empresa",
            UserName = registerUser.Email,
            CNPJCPF = registerUser.CNPJCPF,
            PhoneNumber = registerUser.PhoneNumber,
            Email = registerUser.Email,
            EmailConfirmed = false
        };
         
        // CreateAsync hashes the password and runs Identity's user and password validators. Any
        // failures come back in result.Errors and are returned with 400 below.
        var result = await _userManager.CreateAsync(user, registerUser.Password);

        if (result.Succeeded)
        {
            // The new user gets a non-persistent sign-in cookie before confirming the email.
            await _signInManager.SignInAsync(user, false);

            var code = await _userManager.GenerateEmailConfirmationTokenAsync(user);
            // The link reuses the incoming request's scheme, host and port. A port of -1 makes
            // UriBuilder leave the port out, so the scheme's default applies.
            var uriBuilder = new UriBuilder()
            {
                Host = HttpContext.Request.Host.Host,
                Port = HttpContext.Request.Host.Port ?? -1,
                Path = "/api/Home/confirmar-conta",
                Scheme = HttpContext.Request.Scheme
            };

            // The collection from ParseQueryString URL-encodes values in ToString. This keeps
            // characters such as + and / in the token intact in the link.
            NameValueCollection query = HttpUtility.ParseQueryString(uriBuilder.Query);
            query["userId"] = user.Id;
            query["code"] = code;
            uriBuilder.Query = query.ToString();
            
            // The user's name and the link are HTML-encoded before being joined into the markup.
            var htmlEmail = "<html><body>"
                    + "<h2 style = \"color: #5e9ca0;\"> Olá <span style = \"color: #2b2301;\" >"+ HttpUtility.HtmlEncode(user.Nome) + "</span > seja bem vindo ao GarteVex!</h2>" 
                    + "<h2 style = \"color: #2e6c80;\"> Confirme sua inscrição clicando neste <a href=\"" + HttpUtility.HtmlAttributeEncode(uriBuilder.ToString()) + "\">link</a>.</h2>"
                    + "</body></html>";

            // If sending throws, the user has already been created and signed in by this point.
            await ServicoEmail.EnviaEmailAsync(user.Email, user.UserName, "Confirmação de Inscrição GarteVex", htmlEmail);

            return Ok(result);
        }

        return BadRequest(result);
    }
    
    /// <summary>
    /// AllowAnonymous lets the emailed link work without a token. Model binding URL-decodes code
    /// back to the raw confirmation token.
    /// </summary>
    [HttpGet("confirmar-conta")]
    [AllowAnonymous]
    public async Task<ActionResult> ConfirmEmailAsync(string userId, string code)
    {
        var user = await _userManager.FindByIdAsync(userId);
        if (user == null)
        {
            return NotFound(new { error = "Usuário ou senha inválidos" });
        }
        // ConfirmEmailAsync checks the token for this user and sets EmailConfirmed. A wrong or
        // expired code gives a failed IdentityResult that is still returned with 200, so callers
        // must read Succeeded.
        var result = await _userManager.ConfirmEmailAsync(user, code);
        return Ok(result);

    }

    /// <summary>
    /// Builds the claim list from the user's stored claims, then adds the standard JWT claims, one
    /// "role" claim per role and every "permission" claim from the principal that SignInManager
    /// creates. It signs the token with HMAC-SHA256 and returns it together with the same claims.
    /// </summary>
    private async Task<LoginResponseViewModel> GerarJwt(string email)
    {
        var user = await _userManager.FindByEmailAsync(email);
        // Claims added below go only into this list and the token, not back to the user store.
        var claims = await _userManager.GetClaimsAsync(user);
        var roles = await _userManager.GetRolesAsync(user);

        claims.Add(new Claim(JwtRegisteredClaimNames.Sub, user.Id));
        claims.Add(new Claim(JwtRegisteredClaimNames.Email, user.Email));
        // Jti gives every token a fresh unique id.
        claims.Add(new Claim(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString()));
        claims.Add(new Claim(JwtRegisteredClaimNames.Nbf, ToUnixEpochDate(DateTime.UtcNow).ToString()));
        // Iat is marked Integer64 so the value is treated as a number of seconds.
        claims.Add(new Claim(JwtRegisteredClaimNames.Iat, ToUnixEpochDate(DateTime.UtcNow).ToString(), ClaimValueTypes.Integer64));
        foreach (var role in roles)
        {
            claims.Add(new Claim("role", role));
        }
        // Only claims of type permission are copied from the generated principal.
        foreach (var permissao in (await _signInManager.CreateUserPrincipalAsync(user)).FindAll("permission"))
        {
            claims.Add(permissao);
        }

        var identityClaims = new ClaimsIdentity();
        identityClaims.AddClaims(claims);

        var tokenHandler = new JwtSecurityTokenHandler();
        // Encoding.ASCII turns every non-ASCII character of the secret into '?', so such
        // characters add no key material.
        var key = Encoding.ASCII.GetBytes(_appSettings.Secret);

        // The token expires ExpiracaoHoras after now. For example, 2 hours gives 7200 seconds, the
        // same figure returned as ExpiresIn.
        var token = tokenHandler.CreateToken(new SecurityTokenDescriptor
        {
            Issuer = _appSettings.Emissor,
            Audience = _appSettings.ValidoEm,
            Subject = identityClaims,
            Expires = DateTime.UtcNow.AddHours(_appSettings.ExpiracaoHoras),
            SigningCredentials = new SigningCredentials(new SymmetricSecurityKey(key), SecurityAlgorithms.HmacSha256Signature)
        });

        // WriteToken produces the compact header.payload.signature string.
        var encodedToken = tokenHandler.WriteToken(token);

        // The claims shown to the client are the full list that went into the token, projected to
        // type and value pairs.
        return new LoginResponseViewModel
        {
            AccessToken = encodedToken,
            ExpiresIn = TimeSpan.FromHours(_appSettings.ExpiracaoHoras).TotalSeconds,
            UserToken = new UserTokenViewModel
            {
                Id = user.Id,
                Email = user.Email!,
                Claims = claims.Select(c => new ClaimViewModel { Type = c.Type, Value = c.Value })
            }
        };
    }

    /// <summary>
    /// Converts to UTC, subtracts the Unix epoch and rounds to whole seconds. For example, 90.6
    /// seconds after the epoch gives 91.
    /// </summary>
    private static long ToUnixEpochDate(DateTime date)
        => (long)Math.Round((date.ToUniversalTime() -
                             new DateTimeOffset(1970, 1, 1, 0, 0, 0, TimeSpan.Zero))
            .TotalSeconds);

    [HttpGet]
    [Route("anonymous")]
    [AllowAnonymous]
    public string Anonymous() => "Anônimo";

    /// <summary>
    /// Requires any authenticated caller and echoes the name of its identity.
    /// </summary>
    [HttpGet]
    [Route("authenticated")]
    [Authorize]
    public string Authenticated() => string.Format("Autenticado - {0}", User.Identity!.Name);

    /// <summary>
    /// AllowAnonymous lets the action run without authorization so it can authenticate by itself.
    /// AuthenticateAsync uses the default scheme and blocks on the result.
    /// </summary>
    [AllowAnonymous]
    [HttpGet("all-authenticated")]
    public IActionResult GetAllAuthenticatedUsers()
    {
        var result = HttpContext.AuthenticateAsync().GetAwaiter().GetResult();
        if (result.Succeeded)
        {
            // Each identity on the principal becomes an IdentityUser that carries only its name.
            var authenticatedUsers = result.Principal.Identities.Select(identity => new IdentityUser { UserName = identity.Name }).ToList();

            return Ok(authenticatedUsers);
        }

        return Unauthorized();
    }

    /// <summary>
    /// Roles in the list are alternatives: admin, gerente or usuario each pass.
    /// </summary>
    [HttpGet]
    [Route("admin-gerente-usuario")]
    [Authorize(Roles = "admin,gerente,usuario")]
    public string Employee() => "Funcionário/Gerente";

    /// <summary>
    /// Admin or gerente passes.
    /// </summary>
    [HttpGet]
    [Route("gerente")]
    [Authorize(Roles = "admin,gerente")]
    public string Manager() => "Gerente";

    /// <summary>
    /// Only the admin role passes.
    /// </summary>
    [HttpGet]
    [Route("admin")]
    [Authorize(Roles = "admin")]
    public string Admin() => "Admin";
}
