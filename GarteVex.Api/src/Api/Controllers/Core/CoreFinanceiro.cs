/*
 * Records a cash movement by mapping the incoming DTO to a CaixaMov entity and saving it inside a
 * database transaction. A failure rolls the transaction back, and the error is rethrown as a plain
 * Exception that carries only the inner cause.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using GarteVex.Application.DTOs.Financeiro;
using GarteVex.DataContext.Context;
using GarteVex.Domain.Models.Transacao;

namespace GarteVex.Api.Controllers.Core
{
    /// <summary>
    /// Exception type for financial errors, with optional wrapping of a cause.
    /// </summary>
    public class FinanceiroException : Exception
    {
        public FinanceiroException(string message) : base(message) { }

        public FinanceiroException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class CoreFinanceiro
	{
		private readonly EFContext _context;
		private readonly IMapper _mapper;

		public CoreFinanceiro(EFContext context, IMapper mapper)
		{
			_context = context;
			_mapper = mapper;
		}

        /// <summary>
        /// Returns the same DTO it received, not the saved entity, so values set during the save do
        /// not reach the caller.
        /// </summary>
        public async Task<ActionResult<CaixaMovDTOe>> MovFinanceiro(CaixaMovDTOe movcaixa)
        {
   			try
			{
                // Inicia a transação
                using (var transaction = _context.Database.BeginTransaction())
                {
                    try
                    {
                        // The AutoMapper profile for CaixaMovDTOe to CaixaMov decides which fields
                        // reach the row.
                        var caixamov = _mapper.Map<CaixaMov>(movcaixa);
                        _context.CaixaMov.Add(caixamov);
                        await _context.SaveChangesAsync();
                        // Confirma a transação
                        transaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        // Desfaz a transação em caso de erro
                        transaction.Rollback();
                        // Lança uma exceção ou trate o erro conforme necessário
                        throw new Exception("Erro interno ao processar a transação.", ex.InnerException);
                    }
                }
                return movcaixa;
			}
			catch (System.Exception ex)
			{
				// Trace: a DbUpdateException whose inner exception is a SqlException is wrapped
				// with that SqlException, so this catch rethrows the SqlException as the cause,
				// and the transaction message is dropped.
				throw new Exception("Erro interno ao processar a requisição: ", ex.InnerException);
			}
        }
    }
}
