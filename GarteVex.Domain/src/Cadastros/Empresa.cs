/*
 * Company records whose identity data lives in a linked Pessoa, plus two join classes that attach
 * more Pessoa rows to a company as administrators or accountants. Each join row has its own
 * EmpresaId and PessoaId, so one Pessoa can appear under many companies and one company can list
 * many of each. All three classes share the Ativo, Excluido and Sincronizado status fields, and
 * Ativo starts true on new instances.
 */
using GarteVex.Domain.Models.Enums;
using GarteVex.Domain.Models.Geral;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace GarteVex.Domain.Models.Cadastros
{
    public class Empresa : IEntity
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        /// <summary>
        /// Matriz is a plain Guid with no navigation property, and Filial is a separate bool;
        /// nothing in this class ties the two together.
        /// </summary>
        public Guid Matriz { get; set; }
        public Guid PessoaId { get; set; } // Chave estrangeira para Pessoa
        public virtual Pessoa Pessoa { get; set; } // Propriedade de navegação para Pessoa
        public int? PerfilSped { get; set; }
        public string? IM { get; set; }
        public string? IE { get; set; }
        public Cidade? Cidade { get; set; }
        public int? CRT { get; set; }
        public decimal? AliqPIS { get; set; }
        public decimal? AliqCOFINS { get; set; }
        public virtual ICollection<Empresa_Administrador> Administrador { get; set; }
        public virtual ICollection<Empresa_Contador> Contador { get; set; }
        [MaxLength (30)]
        public string? site {  get; set; }
        public string? email { get; set; }
        public string? Telefone { get; set; }
        /// <summary>
        /// The certificate bytes are stored inline on the company, next to Senha.
        /// </summary>
        public Byte[]? Certificado { get; set; }
        public string? Senha { get; set; }
        public bool Filial { get; set; }
        /// <summary>
        /// The required modifier means every object initializer that creates an Empresa must set
        /// ConnectionString, or the code does not compile.
        /// </summary>
        public required string ConnectionString { get; set; }
        public bool Ativo { get; set; } = true;
        public bool? Excluido { get; set; }
        public bool Sincronizado { get; set; }
    }

    public class Empresa_Administrador
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public Guid EmpresaId { get; set; }      // Identifica a empresa associada ao administrador
        public Empresa Empresa { get; set; }// Referência à empresa
        public Guid PessoaId { get; set; } // Chave estrangeira para Pessoa
        public Pessoa Pessoa { get; set; }
        public bool Ativo { get; set; } = true;
        public bool Excluido { get; set; }
        public bool Sincronizado { get; set; }
    }

    public class Empresa_Contador
    {
        public Guid Id { get; set; }
        public int Numero { get; set; }
        public Guid EmpresaId { get; set; }      // Identifica a empresa associada ao contador
        public Empresa Empresa { get; set; }// Referência à empresa
        public Guid PessoaId { get; set; } // Chave estrangeira para Pessoa
        public Pessoa Pessoa { get; set; }
        public bool Ativo { get; set; } = true;
        public bool Excluido { get; set; }
        public bool Sincronizado { get; set; }
    }

}
