/*
 * Holds a nullable Id and a nullable Nome, so either may be absent.
 */
using System;

namespace GarteVex.Application.DTOs
{
    public class AdministradorDto
    {
        public Guid? Id { get; set; }
        public string? Nome { get; set; }
    }
}
