/*
 * Request body holding a required, email-format Email and a required Code, both checked by
 * data-annotation model validation.
 */
using System.ComponentModel.DataAnnotations;

namespace GarteVex.Api.Models;

public class ConfirmacaoModel
{
    [Required]
    [EmailAddress]
    public string Email { get; set; } = null!;

    [Required]
    public string Code { get; set; } = null!;

}
