using System.ComponentModel.DataAnnotations;

namespace GarteVex.Application.ModelView
{
    /// <summary>
    /// Credentials posted to the login action.
    /// </summary>
    public class LoginUserViewModel
    {
        /// <summary>
        /// {0} takes the display name, so a missing Email yields "O campo Email é obrigatório".
        /// </summary>
        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        [EmailAddress(ErrorMessage = "O campo {0} está em formato inválido")]
        public string Email { get; set; }

        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string Password { get; set; }
    }
}
