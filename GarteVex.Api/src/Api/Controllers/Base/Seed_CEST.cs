/*
 * Seeds the CEST table with one starter record, but only when the table holds no rows, and saves
 * it through the supplied context.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Fiscal;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarteVex.Api.Controllers.Base;

public class Seed_CEST
{
    public async Task Initialize_Seed_CEST(EFContext _context)
    {
        // If this query finds any row, nothing is added, so repeated startup calls do not
        // duplicate the record.
        var cestExiste = _context.CEST.Any();

        if (!cestExiste)
        {
            _context.CEST.Add(new CEST()
            {
                Id = Guid.NewGuid(),
                Numero = 1,
                Codigo = "01.001.00",
                NCM = "3815.12.10",
                Segmento = "01. Autopeças",
                Item = "1.0",
                Descricao = "Catalisadores em colmeia cerâmica ou metálica para conversão catalítica de gases de escape de veículos e outros catalisadores",
                Ativo = true,
                Excluido = false,
                Sincronizado = false
            });

            // Add only tracks the entity, and this save writes it.
            await _context.SaveChangesAsync();
        }
    }
}
