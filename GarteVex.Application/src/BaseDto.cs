/*
 * Minimal Id and Numero pair. Neither is nullable, so unset values read Guid.Empty and 0.
 */
using System;

namespace GarteVex.Application.DTOs
{
    public class BaseDto
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
    }
}
