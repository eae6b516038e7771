/*
 * Same shape as AdministradorDto: a nullable Id and a nullable Nome.
 */
using System;

namespace GarteVex.Application.DTOs
{
    public class ContadorDto
    {
        public Guid? Id { get; set; }
        public string? Nome { get; set; }
    }
}
