/*
 * Search filter for NFe documents by number range, series, client, issue and cancellation date
 * ranges, and status. The dates stay as strings and are not parsed here.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteVex.Application.DTOs.NFe
{
    public class NFeBuscaDTOe
    {
        public int numero_inicial { get; set; }
        public int numero_final { get; set; }
        public int serie { get; set; }
        public Guid? Cliente { get; set; }
        public string? data_inicial { get; set; }
        public string? data_final { get; set; }
        public string? cancel_inicial { get; set; }
        public string? cancel_final { get; set; }
        public string? status { get; set; }
    }
}
