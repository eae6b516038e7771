/*
 * Fills five fiscal code lookup tables (CSTCOFINS, CSTPIS, CSTIPI, CSTCSOSN and CSTICMS) with
 * fixed rows, using the EFContext it is given. Each table is handled on its own: it is checked for
 * any existing row, and only an empty table receives its full list, followed by a save for that
 * table alone. A table with any rows is skipped whole, so running the seed again after success
 * adds nothing, and a table holding even one row keeps exactly what it has. The tables are filled
 * in a fixed order and share nothing but the context. No row in one table refers to a row in
 * another.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models;
using GarteVex.Domain.Models.Fiscal;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace GarteVex.Api.Controllers.Base
{
    /// <summary>
    /// Holds no state; its only member is the static seeding method, so callers use it without
    /// creating an instance.
    /// </summary>
    public class Seed_CST
    {
        /// <summary>
        /// Runs the five table checks one after another on the same context and completes once each
        /// save it started has finished. The context must be usable and able to reach all five
        /// tables. If a save throws, the exception leaves the method and the later tables are not
        /// reached, while tables saved before that point stay written. On a fully seeded database
        /// the method runs five existence queries and inserts nothing.
        /// </summary>
        public static async Task Initialize_Seed_CST(EFContext _context)
        {
            // Seed para CST

            if (!_context.CSTCOFINS.Any())
            {
                // Numero is a 1-based running count in the order rows are added here. Codigo holds
                // the code as text so leading zeros survive: "01" is a two-character string, not
                // the number 1. Every row starts with Ativo = true, Excluido = false and
                // Sincronizado = false. Its Id is a fresh Guid, so the same code gets a different
                // Id in each database seeded, and nothing can rely on a fixed Id from here.
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 1, Codigo = "01", Nome = "Operação Tributável com Alíquota Básica", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 2, Codigo = "02", Nome = "Operação Tributável com Alíquota Diferenciada", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 3, Codigo = "03", Nome = "Operação Tributável com Alíquota por Unidade de Medida de Produto", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 4, Codigo = "04", Nome = "Operação Tributável Monofásica – Revenda a Alíquota Zero", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 5, Codigo = "05", Nome = "Operação Tributável por Substituição Tributária", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 6, Codigo = "06", Nome = "Operação Tributável a Alíquota Zero", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 7, Codigo = "07", Nome = "Operação Isenta da Contribuição", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 8, Codigo = "08", Nome = "Operação sem Incidência da Contribuição", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 9, Codigo = "09", Nome = "Operação com Suspensão da Contribuição", Ativo = true, Excluido = false, Sincronizado = false });
                // Numero and Codigo stop matching at this row: codes jump from "09" to "49", while
                // Numero simply goes on from 9 to 10. Looking a row up by Numero is therefore not
                // the same as looking it up by the numeric value of Codigo; Numero 10 gives "49",
                // not "10".
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 10, Codigo = "49", Nome = "Outras Operações de Saída", Ativo = true, Excluido = false, Sincronizado = false });
                // The credit codes "50" to "56" are Numero 11 to 17, so Numero and code differ by
                // 39 (50 - 11) in this stretch only.
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 11, Codigo = "50", Nome = "Operação com Direito a Crédito – Vinculada Exclusivamente a Receita Tributada no Mercado Interno", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 12, Codigo = "51", Nome = "Operação com Direito a Crédito – Vinculada Exclusivamente a Receita Não Tributada no Mercado Interno", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 13, Codigo = "52", Nome = "Operação com Direito a Crédito – Vinculada Exclusivamente a Receita de Exportação", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 14, Codigo = "53", Nome = "Operação com Direito a Crédito – Vinculada a Receitas Tributadas e Não-Tributadas no Mercado Interno", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 15, Codigo = "54", Nome = "Operação com Direito a Crédito – Vinculada a Receitas Tributadas no Mercado Interno e de Exportação", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 16, Codigo = "55", Nome = "Operação com Direito a Crédito – Vinculada a Receitas Não-Tributadas no Mercado Interno e de Exportação", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 17, Codigo = "56", Nome = "Operação com Direito a Crédito – Vinculada a Receitas Tributadas e Não Tributadas no Mercado Interno, e de Exportação", Ativo = true, Excluido = false, Sincronizado = false });
                // The next stretch, "60" to "67", is Numero 18 to 25, where the difference is 42
                // (60 - 18). The gap changes from stretch to stretch, so neither value can be
                // computed from the other.
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 18, Codigo = "60", Nome = "Crédito Presumido – Operação de Aquisição Vinculada Exclusivamente a Receita Tributada no Mercado Interno", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 19, Codigo = "61", Nome = "Crédito Presumido – Operação de Aquisição Vinculada Exclusivamente a Receita Não Tributada no Mercado Interno", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 20, Codigo = "62", Nome = "Crédito Presumido – Operação de Aquisição Vinculada Exclusivamente a Receita de Exportação", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 21, Codigo = "63", Nome = "Crédito Presumido – Operação de Aquisição Vinculada a Receitas Tributadas e Não Tributadas no Mercado Interno", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 22, Codigo = "64", Nome = "Crédito Presumido – Operação de Aquisição Vinculada a Receitas Tributadas no Mercado Interno e de Exportação", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 23, Codigo = "65", Nome = "Crédito Presumido – Operação de Aquisição Vinculada a Receitas Não Tributadas no Mercado Interno e de Exportação", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 24, Codigo = "66", Nome = "Crédito Presumido – Operação de Aquisição Vinculada a Receitas Tributadas e Não Tributadas no Mercado Interno, e de Exportação", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 25, Codigo = "67", Nome = "Crédito Presumido – Outras Operações", Ativo = true, Excluido = false, Sincronizado = false });
                // The codes "70" to "75" follow as Numero 26 to 31.
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 26, Codigo = "70", Nome = "Operação de Aquisição sem Direito a Crédito", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 27, Codigo = "71", Nome = "Operação de Aquisição com Isenção", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 28, Codigo = "72", Nome = "Operação de Aquisição com Suspensão", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 29, Codigo = "73", Nome = "Operação de Aquisição a Alíquota Zero", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 30, Codigo = "74", Nome = "Operação de Aquisição sem Incidência da Contribuição", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 31, Codigo = "75", Nome = "Operação de Aquisição por Substituição Tributária", Ativo = true, Excluido = false, Sincronizado = false });
                // The last two codes, "98" and "99", close the list as Numero 32 and 33, giving 33
                // rows in total.
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 32, Codigo = "98", Nome = "Outras Operações de Entrada", Ativo = true, Excluido = false, Sincronizado = false });
                // Numero follows the order of these Add calls. To insert a new code in the middle
                // and keep Numero a gapless 1-based count, every row after it must be renumbered.
                _context.CSTCOFINS.Add(new CSTCOFINS() { Id = Guid.NewGuid(), Numero = 33, Codigo = "99", Nome = "Outras Operações", Ativo = true, Excluido = false, Sincronizado = false });

                // Commits the 33 rows added above in one save, before the next table is even
                // checked. A failure here stops the method before the PIS, IPI, CSOSN and ICMS
                // tables are looked at.
                await _context.SaveChangesAsync();
            }

            // Checked separately from the COFINS table, so one of the two can be seeded while the
            // other is left as it is because it already has rows.
            if (!_context.CSTPIS.Any())
            {
                // Same 33 codes, the same Numero for each code and the same flags as the COFINS
                // list above, so each PIS row matches its COFINS counterpart by Codigo or by
                // Numero. The Nome texts are written out again rather than shared, and a few
                // differ in hyphenation or spacing. To match rows between the two tables, use
                // Codigo or Numero, not Nome.
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 1, Codigo = "01", Nome = "Operação Tributável com Alíquota Básica", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 2, Codigo = "02", Nome = "Operação Tributável com Alíquota Diferenciada", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 3, Codigo = "03", Nome = "Operação Tributável com Alíquota por Unidade de Medida de Produto", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 4, Codigo = "04", Nome = "Operação Tributável Monofásica – Revenda a Alíquota Zero", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 5, Codigo = "05", Nome = "Operação Tributável por Substituição Tributária", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 6, Codigo = "06", Nome = "Operação Tributável a Alíquota Zero", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 7, Codigo = "07", Nome = "Operação Isenta da Contribuição", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 8, Codigo = "08", Nome = "Operação sem Incidência da Contribuição", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 9, Codigo = "09", Nome = "Operação com Suspensão da Contribuição", Ativo = true, Excluido = false, Sincronizado = false });
                // As in the COFINS list, Numero 10 carries Codigo "49", and the jumps in the codes
                // fall at the same Numero values.
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 10, Codigo = "49", Nome = "Outras Operações de Saída", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 11, Codigo = "50", Nome = "Operação com Direito a Crédito – Vinculada Exclusivamente a Receita Tributada no Mercado Interno", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 12, Codigo = "51", Nome = "Operação com Direito a Crédito – Vinculada Exclusivamente a Receita Não Tributada no Mercado Interno", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 13, Codigo = "52", Nome = "Operação com Direito a Crédito – Vinculada Exclusivamente a Receita de Exportação", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 14, Codigo = "53", Nome = "Operação com Direito a Crédito – Vinculada a Receitas Tributadas e Não-Tributadas no Mercado Interno", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 15, Codigo = "54", Nome = "Operação com Direito a Crédito – Vinculada a Receitas Tributadas no Mercado Interno e de Exportação", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 16, Codigo = "55", Nome = "Operação com Direito a Crédito – Vinculada a Receitas Não-Tributadas no Mercado Interno e de Exportação", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 17, Codigo = "56", Nome = "Operação com Direito a Crédito – Vinculada a Receitas Tributadas e Não-Tributadas no Mercado Interno, e de Exportação", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 18, Codigo = "60", Nome = "Crédito Presumido – Operação de Aquisição Vinculada Exclusivamente a Receita Tributada no Mercado Interno", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 19, Codigo = "61", Nome = "Crédito Presumido – Operação de Aquisição Vinculada Exclusivamente a Receita NãoTributada no Mercado Interno", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 20, Codigo = "62", Nome = "Crédito Presumido – Operação de Aquisição Vinculada Exclusivamente a Receita de Exportação", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 21, Codigo = "63", Nome = "Crédito Presumido – Operação de Aquisição Vinculada a Receitas Tributadas e Não Tributadas no Mercado Interno", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 22, Codigo = "64", Nome = "Crédito Presumido – Operação de Aquisição Vinculada a Receitas Tributadas no Mercado Interno e de Exportação", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 23, Codigo = "65", Nome = "Crédito Presumido – Operação de Aquisição Vinculada a Receitas Não Tributadas no Mercado Interno e de Exportação", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 24, Codigo = "66", Nome = "Crédito Presumido – Operação de Aquisição Vinculada a Receitas Tributadas e Não Tributadas no Mercado Interno, e de Exportação", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 25, Codigo = "67", Nome = "Crédito Presumido – Outras Operações", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 26, Codigo = "70", Nome = "Operação de Aquisição sem Direito a Crédito", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 27, Codigo = "71", Nome = "Operação de Aquisição com Isenção", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 28, Codigo = "72", Nome = "Operação de Aquisição com Suspensão", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 29, Codigo = "73", Nome = "Operação de Aquisição a Alíquota Zero", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 30, Codigo = "74", Nome = "Operação de Aquisição sem Incidência da Contribuição", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 31, Codigo = "75", Nome = "Operação de Aquisição por Substituição Tributária", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 32, Codigo = "98", Nome = "Outras Operações de Entrada", Ativo = true, Excluido = false, Sincronizado = false });
                // Closes the PIS list at Numero 33 with "99". Adding a code to only one of the PIS
                // and COFINS lists would break the one-to-one match by Numero between them.
                _context.CSTPIS.Add(new CSTPIS() { Id = Guid.NewGuid(), Numero = 33, Codigo = "99", Nome = "Outras Operações", Ativo = true, Excluido = false, Sincronizado = false });

                // Saves the PIS rows as their own unit. If this throws, the COFINS rows saved
                // earlier remain in place.
                await _context.SaveChangesAsync();
            }

            // IPI uses a different set of 14 codes: entries "00" to "05" plus "49", then exits
            // "50" to "55" plus "99".
            if (!_context.CSTIPI.Any())
            {
                // Codigo starts at "00" here, so in this first stretch Numero is the code plus
                // one: Numero 1 is "00" and Numero 6 is "05".
                _context.CSTIPI.Add(new CSTIPI() { Id = Guid.NewGuid(), Numero = 1, Codigo = "00", Nome = "Entrada com Recuperação de Crédito", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTIPI.Add(new CSTIPI() { Id = Guid.NewGuid(), Numero = 2, Codigo = "01", Nome = "Entrada Tributável com Alíquota Zero", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTIPI.Add(new CSTIPI() { Id = Guid.NewGuid(), Numero = 3, Codigo = "02", Nome = "Entrada Isenta", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTIPI.Add(new CSTIPI() { Id = Guid.NewGuid(), Numero = 4, Codigo = "03", Nome = "Entrada Não-Tributada", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTIPI.Add(new CSTIPI() { Id = Guid.NewGuid(), Numero = 5, Codigo = "04", Nome = "Entrada Imune", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTIPI.Add(new CSTIPI() { Id = Guid.NewGuid(), Numero = 6, Codigo = "05", Nome = "Entrada com Suspensão", Ativo = true, Excluido = false, Sincronizado = false });
                // Numero 7 jumps to Codigo "49", which ends the entry group; the exit group starts
                // on the next row.
                _context.CSTIPI.Add(new CSTIPI() { Id = Guid.NewGuid(), Numero = 7, Codigo = "49", Nome = "Outras Entradas", Ativo = true, Excluido = false, Sincronizado = false });
                // The exit codes "50" to "55" follow the entry codes "00" to "05" in the same
                // order of meaning, as their Nome texts show: "02" Entrada Isenta pairs with "52"
                // Saída Isenta. Each is still its own row with no link to its pair.
                _context.CSTIPI.Add(new CSTIPI() { Id = Guid.NewGuid(), Numero = 8, Codigo = "50", Nome = "Saída Tributada", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTIPI.Add(new CSTIPI() { Id = Guid.NewGuid(), Numero = 9, Codigo = "51", Nome = "Saída Tributável com Alíquota Zero", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTIPI.Add(new CSTIPI() { Id = Guid.NewGuid(), Numero = 10, Codigo = "52", Nome = "Saída Isenta", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTIPI.Add(new CSTIPI() { Id = Guid.NewGuid(), Numero = 11, Codigo = "53", Nome = "Saída Não-Tributada", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTIPI.Add(new CSTIPI() { Id = Guid.NewGuid(), Numero = 12, Codigo = "54", Nome = "Saída Imune", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTIPI.Add(new CSTIPI() { Id = Guid.NewGuid(), Numero = 13, Codigo = "55", Nome = "Saída com Suspensão", Ativo = true, Excluido = false, Sincronizado = false });
                // "99" closes the exit group as Numero 14, just as "49" closes the entry group.
                _context.CSTIPI.Add(new CSTIPI() { Id = Guid.NewGuid(), Numero = 14, Codigo = "99", Nome = "Outras Saídas", Ativo = true, Excluido = false, Sincronizado = false });

                // Commits the 14 IPI rows independently of the other tables.
                await _context.SaveChangesAsync();
            }

            // CSOSN codes are three characters long ("101" to "900"), unlike the two-character
            // codes in the other four tables. Code that reads Codigo values should not assume they
            // hold two characters.
            if (!_context.CSTCSOSN.Any())
            {
                _context.CSTCSOSN.Add(new CSTCSOSN() { Id = Guid.NewGuid(), Numero = 1, Codigo = "101", Nome = "Tributada pelo Simples Nacional com permissão de crédito\u00A0– Classificam-se neste código as operações que permitem a indicação da alíquota do ICMS devido no Simples Nacional e o valor do crédito correspondente", Ativo = true, Excluido = false, Sincronizado = false });
                // Code lists inside the Nome texts, such as "103, 203, 300, 400, 500 e 900", are
                // plain text; nothing here links this row to those rows.
                _context.CSTCSOSN.Add(new CSTCSOSN() { Id = Guid.NewGuid(), Numero = 2, Codigo = "102", Nome = "Tributada pelo Simples Nacional sem permissão de crédito\u00A0– Classificam-se neste código as operações que não permitem a indicação da alíquota do ICMS devido pelo Simples Nacional e do valor do crédito, e não estejam abrangidas nas hipóteses dos códigos 103, 203, 300, 400, 500 e 900", Ativo = true, Excluido = false, Sincronizado = false });
                // Numbering runs 1 to 10 regardless of the code value: "103" is Numero 3 and "201"
                // is Numero 4.
                _context.CSTCSOSN.Add(new CSTCSOSN() { Id = Guid.NewGuid(), Numero = 3, Codigo = "103", Nome = "Isenção do ICMS no Simples Nacional para faixa de receita bruta\u00A0– Classificam-se neste código as operações praticadas por optantes pelo Simples Nacional contemplados com isenção concedida para faixa de receita bruta nos termos da Lei Complementar nº 123, de 2006", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCSOSN.Add(new CSTCSOSN() { Id = Guid.NewGuid(), Numero = 4, Codigo = "201", Nome = "Tributada pelo Simples Nacional com permissão de crédito e com cobrança do ICMS por substituição tributária\u00A0– Classificam-se neste código as operações que permitem a indicação da alíquota do ICMS devido pelo Simples Nacional e do valor do crédito, e com cobrança do ICMS por substituição tributária", Ativo = true, Excluido = false, Sincronizado = false });
                // The "2xx" codes repeat the "1xx" meanings with tax substitution added, as their
                // Nome texts show: "201" extends "101", "202" extends "102" and "203" extends
                // "103".
                _context.CSTCSOSN.Add(new CSTCSOSN() { Id = Guid.NewGuid(), Numero = 5, Codigo = "202", Nome = "Tributada pelo Simples Nacional sem permissão de crédito e com cobrança do ICMS por substituição tributária\u00A0– Classificam-se neste código as operações que não permitem a indicação da alíquota do ICMS devido pelo Simples Nacional e do valor do crédito, e não estejam abrangidas nas hipóteses dos códigos 103, 203, 300, 400, 500 e 900, e com cobrança do ICMS por substituição tributária", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCSOSN.Add(new CSTCSOSN() { Id = Guid.NewGuid(), Numero = 6, Codigo = "203", Nome = "Isenção do ICMS no Simples Nacional para faixa de receita bruta e com cobrança do ICMS por substituição tributária\u00A0– Classificam-se neste código as operações praticadas por optantes pelo Simples Nacional contemplados com isenção para faixa de receita bruta nos termos da Lei Complementar nº 123, de 2006 , e com cobrança do ICMS por substituição tributária", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCSOSN.Add(new CSTCSOSN() { Id = Guid.NewGuid(), Numero = 7, Codigo = "300", Nome = "Imune\u00A0– Classificam-se neste código as operações praticadas por optantes pelo Simples Nacional contempladas com imunidade do ICMS", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCSOSN.Add(new CSTCSOSN() { Id = Guid.NewGuid(), Numero = 8, Codigo = "400", Nome = "Não tributada pelo Simples Nacional\u00A0– Classificam-se neste código as operações praticadas por optantes pelo Simples Nacional não sujeitas à tributação pelo ICMS dentro do Simples Nacional", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTCSOSN.Add(new CSTCSOSN() { Id = Guid.NewGuid(), Numero = 9, Codigo = "500", Nome = "ICMS cobrado anteriormente por substituição tributária (substituído) ou por antecipação\u00A0– Classificam-se neste código as operações sujeitas exclusivamente ao regime de substituição tributária na condição de substituído tributário ou no caso de antecipações", Ativo = true, Excluido = false, Sincronizado = false });
                // "900" is Numero 10, the last of the ten CSOSN rows.
                _context.CSTCSOSN.Add(new CSTCSOSN() { Id = Guid.NewGuid(), Numero = 10, Codigo = "900", Nome = "Outros\u00A0– Classificam-se neste código as demais operações que não se enquadrem nos códigos 101, 102, 103, 201, 202, 203, 300, 400 e 500", Ativo = true, Excluido = false, Sincronizado = false });

                // Saves the ten CSOSN rows as one unit before the ICMS table is checked.
                await _context.SaveChangesAsync();

            }

            // Checked last, so it is reached only if every earlier save in this method succeeded.
            if (!_context.CSTICMS.Any())
            {
                // ICMS codes mostly step in tens ("00", "10", "20", "30", then "40", "41", "50",
                // "51", "60", "70", "90"), so Numero (1 to 11) and the code have no fixed
                // relation. For example, Numero 6 is "41" and Numero 11 is "90".
                _context.CSTICMS.Add(new CSTICMS() { Id = Guid.NewGuid(), Numero = 1, Codigo = "00", Nome = "Tributada integralmente", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTICMS.Add(new CSTICMS() { Id = Guid.NewGuid(), Numero = 2, Codigo = "10", Nome = "Tributada e com cobrança do ICMS por substituição tributária", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTICMS.Add(new CSTICMS() { Id = Guid.NewGuid(), Numero = 3, Codigo = "20", Nome = "Com redução de base de cálculo", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTICMS.Add(new CSTICMS() { Id = Guid.NewGuid(), Numero = 4, Codigo = "30", Nome = "Isenta ou não tributada e com cobrança do ICMS por substituição tributária", Ativo = true, Excluido = false, Sincronizado = false });
                // "40" and "41" are separate rows with their own texts, as are "50" and "51"
                // below.
                _context.CSTICMS.Add(new CSTICMS() { Id = Guid.NewGuid(), Numero = 5, Codigo = "40", Nome = "Isenta", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTICMS.Add(new CSTICMS() { Id = Guid.NewGuid(), Numero = 6, Codigo = "41", Nome = "Não tributada", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTICMS.Add(new CSTICMS() { Id = Guid.NewGuid(), Numero = 7, Codigo = "50", Nome = "Suspensão", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTICMS.Add(new CSTICMS() { Id = Guid.NewGuid(), Numero = 8, Codigo = "51", Nome = "Diferimento", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTICMS.Add(new CSTICMS() { Id = Guid.NewGuid(), Numero = 9, Codigo = "60", Nome = "ICMS cobrado anteriormente por substituição tributária", Ativo = true, Excluido = false, Sincronizado = false });
                _context.CSTICMS.Add(new CSTICMS() { Id = Guid.NewGuid(), Numero = 10, Codigo = "70", Nome = "Com redução de base de cálculo e cobrança do ICMS por substituição tributária", Ativo = true, Excluido = false, Sincronizado = false });
                // "90" is the last of the 11 ICMS rows.
                _context.CSTICMS.Add(new CSTICMS() { Id = Guid.NewGuid(), Numero = 11, Codigo = "90", Nome = "Outros", Ativo = true, Excluido = false, Sincronizado = false });

                // Final save of the method. If it returns without error, all five tables hold
                // rows, either added by this call or already present before it.
                await _context.SaveChangesAsync();
            }
        }
    }
}
