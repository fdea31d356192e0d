/*
 * Entity Framework Core context that holds the Identity tables for ApplicationUser alongside the
 * clinic's own tables and a set of database views, each exposed as a DbSet that the controllers
 * query. Program registers it with the MySQL provider, and the Identity stores, the registration
 * page and controllers such as HabitosController all share it.
 */
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using zalvono.Models;

namespace zalvono.Areas.Identity.Data;

public class ApplicationDbContext : IdentityDbContext<ApplicationUser>
{
    public ApplicationDbContext(DbContextOptions<ApplicationDbContext> options)
        : base(options)
    {
    }

    // Tabelas
    public DbSet<Empresa> Empresas { get; set; }
    public DbSet<Cliente> Clientes { get; set; }
    public DbSet<Telefone> Telefones { get; set; }
    public DbSet<Oportunidade> Oportunidades { get; set; }
    public DbSet<Agendamento> Agendamentos { get; set; }
    public DbSet<Agendamentos_alterados> Agendamentos_alterados { get; set; }
    public DbSet<Venda> Vendas { get; set; }
    public DbSet<MotivosCancelamentoAgenda> MotivosCancelamentoAgenda { get; set; }
    public DbSet<Tipo_cancelamento> Tipo_cancelamento { get; set; }
    public DbSet<Trafego> Trafegos { get; set; }
    public DbSet<Servico> Servicos { get; set; }
    /// <summary>
    /// Unless configured elsewhere, EF Core names each table after its DbSet property, so these
    /// lower-case names match the tb_ tables that the tests query directly.
    /// </summary>
    public DbSet<Historico_Clinico> tb_historicoclinico { get; set; }
    public DbSet<Tratamento_Estetico> tb_tratamentoesteticocirurgico { get; set; }
    public DbSet<Habito> tb_habitos { get; set; }

    // Views
    public DbSet<View_Cliente> vw_clientes { get; set; }
    /// <summary>
    /// View rows are read through ordinary DbSets, and each view entity declares a [Key] column,
    /// which EF Core needs for a keyed DbSet.
    /// </summary>
    public DbSet<View_Oportunidade> vw_oportunidades { get; set; }
    public DbSet<View_FollowUP> vw_followUp { get; set; }
    public DbSet<View_Followup_Volume> vw_followup_volume { get; set; }
    public DbSet<View_Agendamentos> vw_agendamento { get; set; }
    public DbSet<Agenda1> vw_agenda { get; set; }
    public DbSet<View_Historico> vw_historico { get; set; }
    public DbSet<View_Falta> vw_faltas { get; set; }
    public DbSet<View_Comparecimento> vw_comparecimento { get; set; }
    public DbSet<View_Faturamento> vw_faturamento { get; set; }
    public DbSet<View_Agendamento_Volume> vw_agendamentos_volume { get; set; }
    public DbSet<View_Agendamento_Grafico> vw_agendamentos_grafico { get; set; }
    public DbSet<View_Motivos> vw_motivoscancelamentos { get; set; }
    public DbSet<View_RelatorioAgendas> vw_rel_agendasAlteradas { get; set; }
}
