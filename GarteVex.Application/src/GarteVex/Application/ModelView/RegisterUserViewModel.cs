using System.ComponentModel.DataAnnotations;

namespace GarteVex.Application.ModelView
{
    /// <summary>
    /// New account posted to the nova-conta action.
    /// </summary>
    public class RegisterUserViewModel
    {
        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string Name { get; set; }

        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        [EmailAddress(ErrorMessage = "O campo {0} está em formato inválido")]
        public string Email { get; set; }

        /// <summary>
        /// No length or format rule applies to CNPJCPF or PhoneNumber.
        /// </summary>
        public string? CNPJCPF { get; set; }
        public string? PhoneNumber { get; set; }

        [Required(ErrorMessage = "O campo {0} é obrigatório")]
        public string Password { get; set; }

        /// <summary>
        /// Compare only checks equality with Password. An omitted ConfirmPassword is null and fails
        /// whenever Password is set.
        /// </summary>
        [Compare("Password", ErrorMessage = "As senhas não conferem.")]
        public string ConfirmPassword { get; set; }
    }
}
