/*
 * Covers the commercial screens: opportunities and their follow-ups, cancellation reasons and
 * sales. It mixes HTML form posts with direct SQL setup and checks through the shared fixture.
 * NovaOportunidade seeds a client, a phone and an opportunity straight into the database, Link
 * pulls one href out of a page, and Submeter and Local come from the client tests by static
 * import. Most tests set up data with SQL, act through the pages as a user would, and then assert
 * exact column values, including that ownership follows the session's company rather than any
 * posted idEmpresa.
 */
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using static zalvono.Tests.ClientesTests;

namespace zalvono.Tests;

/// <summary>Oportunidades, follow-ups, motivos de cancelamento e vendas.</summary>
[Collection("app")]
public class ComercialTests
{
    readonly AppFixture app;
    public ComercialTests(AppFixture app) => this.app = app;

    /// <summary>
    /// Regex.Escape makes the prefix literal, since it usually ends in '?'. The first href starting
    /// with that prefix is returned whole, or an empty string when none is found.
    /// </summary>
    static string Link(string html, string inicio) => Regex.Match(html, $"href=\"({Regex.Escape(inicio)}[^\"]*)\"").Groups[1].Value;

    /// <summary>
    /// Each insert reads LAST_INSERT_ID in the same app.Sql batch, so the id comes from the
    /// statement just run. followUp sets the starting follow-up counter, and the opportunity always
    /// starts unscheduled with agendamento 0.
    /// </summary>
    async Task<int> NovaOportunidade(Sessao s, string nome, int followUp = 0)
    {
        int cliente = Convert.ToInt32(await app.Sql("INSERT INTO Clientes (idEmpresa, nomeCompleto, email) VALUES (@p0, @p1, 'c@teste.example'); SELECT LAST_INSERT_ID();", s.EmpresaId, nome));
        await app.Sql("INSERT INTO Telefones (idCliente, telefone, tipo) VALUES (@p0, '11999990000', 1)", cliente);
        // The fixed contact time and note let later tests check whether edits keep them or replace
        // them.
        return Convert.ToInt32(await app.Sql("INSERT INTO Oportunidades (idEmpresa, idCliente, idServico, idTrafego, dataContato, agendamento, followUP, obs) " +
            "VALUES (@p0, @p1, @p2, @p3, '2024-03-05 14:30:00', 0, @p4, 'primeiro contato'); SELECT LAST_INSERT_ID();", s.EmpresaId, cliente, s.IdServico, s.IdTrafego, followUp));
    }

    [Fact]
    public async Task Oportunidade_editada_grava_em_Oportunidades_mantem_a_empresa_e_agendada_sai_dos_follow_ups()
    {
        var s = await app.NovaSessao();
        int opt = await NovaOportunidade(s, "Carla Nunes");
        // An unscheduled opportunity appears in the follow-up list before the edit.
        Assert.Contains("Carla Nunes", await s.Html("/View_FollowUPs/Index"));

        string lista = await s.Html("/View_Oportunidades/Index");
        // The opportunities list offers client creation with entrada=0, which returns to this list
        // after saving.
        Assert.Contains("/ClientesCompleto/Create?entrada=0", lista);
        // The edit link is taken from the list with its query string, so the form opens with the
        // opportunity's current values.
        string pagina = Link(lista, $"/View_Oportunidades/Edit/{opt}?");
        string html = await s.Html(pagina);
        Assert.Contains("Limpeza de pele", html);
        Assert.Contains("Instagram", html);
        // The scheduling select must render the current value 0 as selected, so Submeter posts it
        // unless overridden.
        Assert.Contains("<option selected=\"selected\" value=\"0\">NÃO</option>", html);

        // The highest origin and service ids of the company are used as the replacement choices.
        int outroTrafego = Convert.ToInt32(await app.Sql("SELECT MAX(id) FROM Trafegos WHERE idEmpresa = @p0", s.EmpresaId));
        int outroServico = Convert.ToInt32(await app.Sql("SELECT MAX(idServico) FROM Servicos WHERE idEmpresa = @p0", s.EmpresaId));
        // idEmpresa is overridden with 1 to show that a posted company is ignored. dataContato
        // uses the datetime-local format with a T and is stored with the seconds at zero.
        var resp = await Submeter(s, pagina, new()
        {
            ["idEmpresa"] = "1", ["idTrafego"] = outroTrafego.ToString(), ["idServico"] = outroServico.ToString(),
            ["dataContato"] = "2024-04-10T09:00", ["agendamento"] = "1", ["observacao"] = "agendou peeling",
        });
        Assert.Equal("/View_Oportunidades", resp.Headers.Location!.OriginalString);

        // Matching every changed column in one COUNT shows that the row kept the session's company
        // and saved the new origin, service, date, flag and note.
        Assert.Equal(1L, await app.Contar("SELECT COUNT(*) FROM Oportunidades WHERE idOpt = @p0 AND idEmpresa = @p1 AND idTrafego = @p2 AND idServico = @p3 " +
            "AND dataContato = '2024-04-10 09:00:00' AND agendamento = 1 AND obs = 'agendou peeling'", opt, s.EmpresaId, outroTrafego, outroServico));
        Assert.Contains("Peeling químico", await s.Html("/View_Oportunidades/Index"));
        // Once scheduled with agendamento 1, the opportunity leaves the follow-up list.
        Assert.DoesNotContain("Carla Nunes", await s.Html("/View_FollowUPs/Index"));
    }

    [Fact]
    public async Task Oportunidade_excluida_pela_tela_some_da_tabela()
    {
        var s = await app.NovaSessao();
        int opt = await NovaOportunidade(s, "Davi Rocha");

        Assert.Contains("Davi Rocha", await s.Html($"/View_Oportunidades/Details/{opt}"));
        // The delete is posted with the delete page as the third argument to Enviar, the same path
        // as the form action.
        var resp = await s.Enviar($"/View_Oportunidades/Delete/{opt}", new(), $"/View_Oportunidades/Delete/{opt}");
        Assert.Equal(HttpStatusCode.Redirect, resp.StatusCode);
        Assert.Equal(0L, await app.Contar("SELECT COUNT(*) FROM Oportunidades WHERE idOpt = @p0", opt));
        Assert.DoesNotContain("Davi Rocha", await s.Html("/View_Oportunidades/Index"));
    }

    [Fact]
    public async Task Oportunidade_de_outra_empresa_nao_e_encontrada()
    {
        // Two separate sessions are used, and the opportunity is owned by the second.
        var s = await app.NovaSessao();
        var outra = await app.NovaSessao();
        int opt = await NovaOportunidade(outra, "Elisa Prado");

        Assert.DoesNotContain("Elisa Prado", await s.Html("/View_Oportunidades/Index"));
        // The Details and Delete pages for a foreign id answer 404.
        foreach (var url in new[] { "Details", "Delete" })
            Assert.Equal(HttpStatusCode.NotFound, (await s.Client.GetAsync($"/View_Oportunidades/{url}/{opt}")).StatusCode);
        var resp = await s.Enviar($"/View_Oportunidades/Edit/{opt}", new() { ["idOpt"] = opt.ToString(), ["agendamento"] = "1", ["idTrafego"] = s.IdTrafego.ToString() });
        Assert.Equal(HttpStatusCode.NotFound, resp.StatusCode);
        // This response is not checked; the final count shows the row survived.
        await s.Enviar($"/View_Oportunidades/Delete/{opt}", new());
        // The follow-up screens use the same opportunity id and must refuse it too.
        Assert.Equal(HttpStatusCode.NotFound, (await s.Client.GetAsync($"/View_FollowUPs/Details/{opt}")).StatusCode);
        resp = await s.Enviar($"/View_FollowUPs/Edit/{opt}", new() { ["idOpt"] = opt.ToString(), ["idEmpresa"] = s.EmpresaId.ToString(), ["observacao"] = "outra" });
        Assert.Equal(HttpStatusCode.NotFound, resp.StatusCode);
        // After every forged edit and delete, the row must still have its original flag, company
        // and note.
        Assert.Equal(1L, await app.Contar("SELECT COUNT(*) FROM Oportunidades WHERE idOpt = @p0 AND agendamento = 0 AND idEmpresa = @p1 AND obs = 'primeiro contato'", opt, outra.EmpresaId));
    }

    [Fact]
    public async Task Oportunidade_criada_fica_na_empresa_do_usuario()
    {
        var s = await app.NovaSessao();
        var outra = await app.NovaSessao();
        // The client belongs to the session's company, while the posted idEmpresa names the other
        // company.
        int cliente = Convert.ToInt32(await app.Sql("INSERT INTO Clientes (idEmpresa, nomeCompleto, email) VALUES (@p0, 'Gil Souto', 'g@teste.example'); SELECT LAST_INSERT_ID();", s.EmpresaId));
        var resp = await s.Enviar("/View_Oportunidades/Create", new()
        {
            ["idEmpresa"] = outra.EmpresaId.ToString(), ["idCliente"] = cliente.ToString(), ["idServico"] = s.IdServico.ToString(),
            ["idTrafego"] = s.IdTrafego.ToString(), ["dataContato"] = "2024-05-02T10:00", ["agendamento"] = "0", ["observacao"] = "pelo site",
        });
        Assert.Equal("/View_Oportunidades", resp.Headers.Location!.OriginalString);
        // The new opportunity was posted with agendamento 0, so it appears in the session's
        // follow-ups.
        Assert.Contains("Gil Souto", await s.Html("/View_FollowUPs/Index"));
        Assert.Equal(1L, await app.Contar("SELECT COUNT(*) FROM Oportunidades WHERE idCliente = @p0 AND idEmpresa = @p1 AND obs = 'pelo site'", cliente, s.EmpresaId));
    }

    [Fact]
    public async Task Follow_up_registrado_soma_um_e_data_de_agora()
    {
        var s = await app.NovaSessao();
        // The counter starts at two, so the increment to 3 can be seen.
        int opt = await NovaOportunidade(s, "Fabio Reis", followUp: 2);

        string pagina = Link(await s.Html("/View_FollowUPs/Index"), $"/View_FollowUPs/Edit/{opt}?");
        // Only the note and a stray company id are overridden, so the counter and date must be set
        // by the server.
        var resp = await Submeter(s, pagina, new() { ["observacao"] = "ligar semana que vem", ["idEmpresa"] = "1" });
        Assert.Equal("/View_FollowUPs", resp.Headers.Location!.OriginalString);

        // The follow-up time is compared with the database clock, allowing up to 120 seconds
        // either way. The contact date, flag, company and service must come through unchanged,
        // while the note is replaced.
        Assert.Equal(1L, await app.Contar("SELECT COUNT(*) FROM Oportunidades WHERE idOpt = @p0 AND followUP = 3 AND ABS(TIMESTAMPDIFF(SECOND, datafollowUP, NOW())) < 120 " +
            "AND dataContato = '2024-03-05 14:30:00' AND agendamento = 0 AND idEmpresa = @p1 AND idServico = @p2 AND obs = 'ligar semana que vem'", opt, s.EmpresaId, s.IdServico));
        string detalhes = await s.Html($"/View_FollowUPs/Details/{opt}");
        Assert.Contains("Fabio Reis", detalhes);
        Assert.Contains("ligar semana que vem", detalhes);
    }

    [Fact]
    public async Task Motivo_criado_aparece_com_o_tipo_na_lista_e_na_api()
    {
        var s = await app.NovaSessao();
        // The reason table is shared, because the inserts give it no company. A six-character
        // slice of a GUID keeps this description distinct from rows left by other tests.
        string motivo = "Paciente viajou " + Guid.NewGuid().ToString("N")[..6];

        string html = await s.Html("/MotivosCompleto/Create");
        // The create form offers the types as options and has a tipo field next to idTipo.
        Assert.Contains(">Remarcação</option>", html);
        Assert.Contains("name=\"tipo\"", html);
        // Both the type id and its name are posted, matching the form's fields.
        var resp = await s.Enviar("/MotivosCompleto/Create", new() { ["motivo"] = motivo, ["idTipo"] = "2", ["tipo"] = "Remarcação" }, "/MotivosCompleto/Create");
        Assert.Equal("/View_Motivos/Index", resp.Headers.Location!.OriginalString);

        // The description is stored in lower case, and reading it back by that value and idTipo 2
        // gives the new id.
        int id = Convert.ToInt32(await app.Sql("SELECT id FROM MotivosCancelamentoAgenda WHERE descricao = @p0 AND idTipo = 2", motivo.ToLower()));
        // The view list puts the type name in the cell after the description.
        Assert.Matches($"{motivo.ToLower()}</td>\\s*<td>Remarcação</td>", await s.Html("/View_Motivos/Index"));
        Assert.Contains("Remarcação", await s.Html($"/View_Motivos/Details/{id}"));

        // The API body is parsed as a JSON array and must contain an element with the new id and
        // the lower-case description.
        var api = JsonSerializer.Deserialize<List<JsonElement>>(await s.Html("/api/View_Motivos"))!;
        Assert.Contains(api, m => m.GetProperty("id").GetInt32() == id && m.GetProperty("descricao").GetString() == motivo.ToLower());
    }

    [Fact]
    public async Task Motivo_repetido_do_mesmo_tipo_ou_sem_tipo_e_recusado()
    {
        var s = await app.NovaSessao();
        string motivo = "desistiu " + Guid.NewGuid().ToString("N")[..6];
        await app.Sql("INSERT INTO MotivosCancelamentoAgenda (descricao, idTipo) VALUES (@p0, 1)", motivo);

        // The same text in upper case with the same type is rejected, so the duplicate check
        // ignores case. The count for the original text stays 1.
        var resp = await s.Enviar("/MotivosCompleto/Create", new() { ["motivo"] = motivo.ToUpper(), ["idTipo"] = "1", ["tipo"] = "Cancelamento" }, "/MotivosCompleto/Create");
        Assert.Contains("Motivo já está cadastrado!", WebUtility.HtmlDecode(await resp.Content.ReadAsStringAsync()));
        Assert.Equal(1L, await app.Contar("SELECT COUNT(*) FROM MotivosCancelamentoAgenda WHERE descricao = @p0", motivo));

        // Leaving out the tipo field gives the missing-data message even though idTipo is present.
        resp = await s.Enviar("/MotivosCompleto/Create", new() { ["motivo"] = "novo " + motivo, ["idTipo"] = "1" }, "/MotivosCompleto/Create");
        Assert.Contains("Informe o motivo e o tipo!", WebUtility.HtmlDecode(await resp.Content.ReadAsStringAsync()));
    }

    [Fact]
    public async Task Motivo_editado_e_excluido_pela_tela()
    {
        var s = await app.NovaSessao();
        string motivo = "chuva " + Guid.NewGuid().ToString("N")[..6];
        int id = Convert.ToInt32(await app.Sql("INSERT INTO MotivosCancelamentoAgenda (descricao, idTipo) VALUES (@p0, 1); SELECT LAST_INSERT_ID();", motivo));

        // The scaffolded list shows the description as inserted and links to the other
        // controller's create screen.
        string lista = await s.Html("/MotivosCancelamentoAgendas/Index");
        Assert.Contains(motivo, lista);
        Assert.Contains("/MotivosCompleto/Create", lista);
        // Editing through the scaffolded form changes both the description and the type, and type
        // 2 then shows as Remarcação in the view details.
        var resp = await Submeter(s, $"/MotivosCancelamentoAgendas/Edit/{id}", new() { ["descricao"] = motivo + " forte", ["idTipo"] = "2" });
        Assert.Equal(HttpStatusCode.Redirect, resp.StatusCode);
        Assert.Contains(motivo + " forte", await s.Html($"/MotivosCancelamentoAgendas/Details/{id}"));
        Assert.Contains("Remarcação", await s.Html($"/View_Motivos/Details/{id}"));

        // Submeter without overrides posts the delete confirmation form as it is.
        resp = await Submeter(s, $"/MotivosCancelamentoAgendas/Delete/{id}");
        Assert.Equal(HttpStatusCode.Redirect, resp.StatusCode);
        Assert.Equal(0L, await app.Contar("SELECT COUNT(*) FROM MotivosCancelamentoAgenda WHERE id = @p0", id));
    }

    [Fact]
    public async Task Venda_criada_editada_e_excluida_pela_tela()
    {
        var s = await app.NovaSessao();

        // valorFInal uses a comma decimal, as in pt-BR, and must be stored as 150.5. The sale must
        // also get the session's company.
        var resp = await Submeter(s, "/Vendas/Create", new()
        {
            ["idProduto"] = "7", ["qndtPro"] = "2", ["idServico"] = s.IdServico.ToString(), ["qndtSer"] = "1", ["valorFInal"] = "150,50",
        });
        Assert.Equal("/Vendas", resp.Headers.Location!.OriginalString);
        int id = Convert.ToInt32(await app.Sql("SELECT idVenda FROM Vendas WHERE idEmpresa = @p0 AND idProduto = 7 AND qndtPro = 2 AND idServico = @p1 AND qndtSer = 1 AND valorFInal = 150.5", s.EmpresaId, s.IdServico));
        // Details and the edit input render the value back with a comma and no trailing zero.
        Assert.Contains("150,5", await s.Html($"/Vendas/Details/{id}"));

        // The regex accepts the name and value attributes in either order.
        Assert.Matches("name=\"valorFInal\"[^>]*value=\"150,5\"|value=\"150,5\"[^>]*name=\"valorFInal\"", await s.Html($"/Vendas/Edit/{id}"));
        // The edit response is not checked; the COUNT shows both new values were saved and the
        // company kept.
        await Submeter(s, $"/Vendas/Edit/{id}", new() { ["qndtSer"] = "3", ["valorFInal"] = "450,75" });
        Assert.Equal(1L, await app.Contar("SELECT COUNT(*) FROM Vendas WHERE idVenda = @p0 AND idEmpresa = @p1 AND qndtSer = 3 AND valorFInal = 450.75", id, s.EmpresaId));

        await s.Enviar($"/Vendas/Delete/{id}", new(), $"/Vendas/Delete/{id}");
        Assert.Equal(0L, await app.Contar("SELECT COUNT(*) FROM Vendas WHERE idVenda = @p0", id));
        Assert.DoesNotContain($"/Vendas/Details/{id}\"", await s.Html("/Vendas/Index"));
    }

    [Fact]
    public async Task Venda_de_outra_empresa_nao_e_vista_nem_alterada()
    {
        var s = await app.NovaSessao();
        var outra = await app.NovaSessao();
        // A sale is seeded for the other company with value 99.
        int id = Convert.ToInt32(await app.Sql("INSERT INTO Vendas (idEmpresa, idProduto, idServico, qndtPro, qndtSer, valorFInal) VALUES (@p0, 3, 1, 1, 1, 99); SELECT LAST_INSERT_ID();", outra.EmpresaId));

        Assert.DoesNotContain($"/Vendas/Details/{id}\"", await s.Html("/Vendas/Index"));
        // All three GET pages for the foreign sale answer 404.
        foreach (var url in new[] { "Details", "Edit", "Delete" })
            Assert.Equal(HttpStatusCode.NotFound, (await s.Client.GetAsync($"/Vendas/{url}/{id}")).StatusCode);
        // A forged edit answers 404 even when it names the owner's company.
        var resp = await s.Enviar($"/Vendas/Edit/{id}", new() { ["idVenda"] = id.ToString(), ["idEmpresa"] = outra.EmpresaId.ToString(), ["valorFInal"] = "1" });
        Assert.Equal(HttpStatusCode.NotFound, resp.StatusCode);
        // The delete response is ignored; the next count shows the row still has its company and
        // value.
        await s.Enviar($"/Vendas/Delete/{id}", new());
        Assert.Equal(1L, await app.Contar("SELECT COUNT(*) FROM Vendas WHERE idVenda = @p0 AND idEmpresa = @p1 AND valorFInal = 99", id, outra.EmpresaId));

        // A create that posts the other company's id must still land in the session's company,
        // found here by product 4.
        await Submeter(s, "/Vendas/Create", new() { ["idEmpresa"] = outra.EmpresaId.ToString(), ["idProduto"] = "4", ["qndtPro"] = "1", ["idServico"] = "1", ["qndtSer"] = "1", ["valorFInal"] = "10" });
        Assert.Equal(1L, await app.Contar("SELECT COUNT(*) FROM Vendas WHERE idEmpresa = @p0 AND idProduto = 4", s.EmpresaId));
    }
}
