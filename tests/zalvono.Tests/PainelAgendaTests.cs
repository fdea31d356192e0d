/*
 * Exercises the dashboard, the appointments JSON API, the scheduling reports with their Excel
 * downloads, the client history API and the account e-mails. Appointments are always made through
 * the API with Agendar, and their confirmation and attendance are set afterwards by PUT. Clients,
 * phones and reasons are inserted with SQL. The report test reads the downloaded workbooks with
 * NPOI and compares every cell, with dates formatted in the pt-BR culture. The e-mail test counts
 * files dropped into the fixture's maildir.
 */
using System.Globalization;
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using NPOI.XSSF.UserModel;

namespace zalvono.Tests;

[Collection("app")]
public class PainelAgendaTests
{
    readonly AppFixture app;
    public PainelAgendaTests(AppFixture app) => this.app = app;
    /// <summary>
    /// Dates in the expected spreadsheet rows are formatted with this culture so the strings can be
    /// compared cell by cell.
    /// </summary>
    static readonly CultureInfo Br = new("pt-BR");

    /// <summary>
    /// Inserts a client with one phone in the session's company; nascimento may be null to leave
    /// the birth date empty.
    /// </summary>
    async Task<int> Cliente(Sessao s, string nome, DateTime? nascimento = null)
    {
        int id = Convert.ToInt32(await app.Sql("INSERT INTO Clientes (idEmpresa, nomeCompleto, email, dtNascimento) VALUES (@p0, @p1, 'cli@teste.example', @p2); SELECT LAST_INSERT_ID();", s.EmpresaId, nome, nascimento));
        await app.Sql("INSERT INTO Telefones (idCliente, telefone, tipo) VALUES (@p0, '11999990000', 1)", id);
        return id;
    }

    /// <summary>
    /// The company's service priced 280 is used as a second service next to IdServico.
    /// </summary>
    async Task<int> Peeling(Sessao s) => Convert.ToInt32(await app.Sql("SELECT idServico FROM Servicos WHERE idEmpresa = @p0 AND preco = 280", s.EmpresaId));

    /// <summary>
    /// Posts the calendar event shape the API takes: Start, Text, patient, procedure, and the
    /// session's professional as the resource. It requires 201 Created and reads the new id from
    /// the body.
    /// </summary>
    static async Task<int> Agendar(Sessao s, int cliente, int servico, DateTime inicio)
    {
        var resp = await s.Client.PostAsJsonAsync("/api/Agendamentos", new { Start = inicio, Text = "Consulta", paciente = cliente, procedimento = servico, resource = s.IdProfissional });
        Assert.Equal(HttpStatusCode.Created, resp.StatusCode);
        return (await resp.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("id").GetInt32();
    }

    /// <summary>
    /// Sends a request with no body using the given verb, GET by default, requires 200 and returns
    /// the raw body, so callers can compare exact JSON text.
    /// </summary>
    static async Task<string> Json(Sessao s, string url, HttpMethod? metodo = null)
    {
        var resp = await s.Client.SendAsync(new HttpRequestMessage(metodo ?? HttpMethod.Get, url));
        Assert.Equal(HttpStatusCode.OK, resp.StatusCode);
        return await resp.Content.ReadAsStringAsync();
    }

    [Fact]
    public async Task Painel_mostra_os_numeros_do_mes_o_clima_e_as_series_dos_graficos()
    {
        var s = await app.NovaSessao();
        int c = await Cliente(s, "Carla Mendes");
        // Three appointments are marked attended: two today with different services and one a year
        // earlier. The PUT to /1/1 sets both confirmation and attendance and answers 204.
        foreach (var (servico, inicio) in new[] { (s.IdServico, DateTime.Today.AddHours(9)), (await Peeling(s), DateTime.Today.AddHours(11)), (s.IdServico, DateTime.Today.AddYears(-1).AddHours(9)) })
        {
            int id = await Agendar(s, c, servico, inicio);
            Assert.Equal(HttpStatusCode.NoContent, (await s.Client.PutAsync($"/api/Agendamentos/{id}/1/1", null)).StatusCode);
        }
        // A fourth appointment today stays unconfirmed, so it counts as scheduled but not as
        // attended.
        await Agendar(s, c, s.IdServico, DateTime.Today.AddHours(14));
        // This unscheduled opportunity feeds the open follow-up count.
        await app.Sql("INSERT INTO Oportunidades (idEmpresa, idCliente, idTrafego, agendamento) VALUES (@p0, @p1, @p2, 0)", s.EmpresaId, c, s.IdTrafego);

        string html = await s.Html("/Home/Index2");
        // This month's revenue is 150 plus 280, giving 430.00 from the two services attended
        // today, while the older one falls outside the month. That leaves 2 attendances and 3
        // appointments: the two attended ones plus the 14h one.
        Assert.Contains("<th>Faturamento do mês</th><td>R$ 430,00</td>", html);
        Assert.Contains("<th>Comparecimentos</th><td>2</td>", html);
        Assert.Contains("<th>Agendamentos</th><td>3</td>", html);
        Assert.Contains("<th>Follow-ups em aberto</th><td>1</td>", html);
        // The weather block must show the icon image and the temperatures in pt-BR number format,
        // as in 22,5.
        Assert.Contains("https://openweathermap.org/img/w/04d.png", html);
        Assert.Contains("Agora: 25 °C — mínima: 22,5 °C — máxima: 28 °C", html);
        // These pages are only requested; their content is not checked.
        foreach (var pagina in new[] { "Index3", "Home", "Privacy" }) await s.Html("/Home/" + pagina);

        string dia = $"\"Dia {DateTime.Today.Day}\"";
        // The home series has one entry per year for the current month number: 150.00 for last
        // year's attended appointment and 430.00 for this year's.
        Assert.Equal($"[[\"{DateTime.Today.Month}\",\"{DateTime.Today.Month}\"],[150.00,430.00]]", await Json(s, "/Home/GetFaturamento", HttpMethod.Post));
        // The other two charts label points by day of month, and today shows 430.00 of revenue and
        // 3 appointments.
        Assert.Equal($"[[{dia}],[430.00]]", await Json(s, "/View_Faturamentos/GetFaturamento", HttpMethod.Post));
        Assert.Equal($"[[{dia}],[3]]", await Json(s, "/View_Agendamentos_Grafico/GetAgendamentos", HttpMethod.Post));
    }

    [Fact]
    public async Task Api_de_agendamentos_marca_lista_confirma_e_cancela()
    {
        var s = await app.NovaSessao();
        int c = await Cliente(s, "Davi Rocha");
        var inicio = DateTime.Today.AddDays(2).AddHours(15);
        int id = await Agendar(s, c, await Peeling(s), inicio);
        // The server sets the end at start plus 45 minutes for this service.
        Assert.Equal(inicio.AddMinutes(45), await app.Sql("SELECT dataFim FROM Agendamentos WHERE idagendamento = @p0 AND idEmpresa = @p1", id, s.EmpresaId));

        // A one-day window returns exactly this event, titled with the client and service names
        // and assigned to the session's professional. A window starting the next day is empty.
        var eventos = JsonDocument.Parse(await Json(s, $"/api/Agendamentos?start={inicio:yyyy-MM-dd}&end={inicio.AddDays(1):yyyy-MM-dd}")).RootElement;
        var ev = Assert.Single(eventos.EnumerateArray());
        Assert.Equal(id, ev.GetProperty("id").GetInt32());
        Assert.Equal("Davi Rocha - Peeling químico", ev.GetProperty("text").GetString());
        Assert.Equal(s.IdProfissional, ev.GetProperty("resource").GetInt32());
        Assert.Equal("[]", await Json(s, $"/api/Agendamentos?start={inicio.AddDays(1):yyyy-MM-dd}&end={inicio.AddDays(5):yyyy-MM-dd}"));
        Assert.Equal(c, JsonDocument.Parse(await Json(s, $"/api/Agendamentos/{id}")).RootElement.GetProperty("idcliente").GetInt32());

        // PUT /{id}/1/0 confirms without attendance, leaving conf_presenca 1 and presenca 0.
        Assert.Equal(HttpStatusCode.NoContent, (await s.Client.PutAsync($"/api/Agendamentos/{id}/1/0", null)).StatusCode);
        Assert.Equal(1L, await app.Contar("SELECT COUNT(*) FROM Agendamentos WHERE idagendamento = @p0 AND conf_presenca = 1 AND presenca = 0", id));

        // DELETE with 0/0 answers 200 with a message that no reason was chosen, and the row stays.
        Assert.Contains("Nenhuma justificativa foi selecionada. O agendamento não foi excluído!", WebUtility.HtmlDecode(await Json(s, $"/api/Agendamentos/{id}/0/0", HttpMethod.Delete)));
        Assert.Equal(1L, await app.Contar("SELECT COUNT(*) FROM Agendamentos WHERE idagendamento = @p0", id));

        int motivo = Convert.ToInt32(await app.Sql("INSERT INTO MotivosCancelamentoAgenda (descricao, idTipo) VALUES ('Viagem', 1); SELECT LAST_INSERT_ID();"));
        var outra = await app.NovaSessao();
        // A session of another company gets 404 when reading, updating or deleting this
        // appointment.
        foreach (var (metodo, url) in new[] { (HttpMethod.Get, $"{id}"), (HttpMethod.Put, $"{id}/1/1"), (HttpMethod.Delete, $"{id}/1/{motivo}") })
            Assert.Equal(HttpStatusCode.NotFound, (await outra.Client.SendAsync(new HttpRequestMessage(metodo, "/api/Agendamentos/" + url))).StatusCode);
        // A delete with type 1 and a real reason removes the appointment and records it in
        // Agendamentos_alterados with the type, reason, service, professional and original start.
        // After that, the id answers 404.
        Assert.Equal(HttpStatusCode.NoContent, (await s.Client.DeleteAsync($"/api/Agendamentos/{id}/1/{motivo}")).StatusCode);
        Assert.Equal(0L, await app.Contar("SELECT COUNT(*) FROM Agendamentos WHERE idagendamento = @p0", id));
        Assert.Equal(1L, await app.Contar("SELECT COUNT(*) FROM Agendamentos_alterados WHERE idEmpresa = @p0 AND idCliente = @p1 AND idTipo = 1 AND idMotivo = @p2 AND idServico = @p3 AND idProfissional = @p4 AND dataCancelada = @p5", s.EmpresaId, c, motivo, await Peeling(s), s.IdProfissional, inicio));
        Assert.Equal(HttpStatusCode.NotFound, (await s.Client.GetAsync($"/api/Agendamentos/{id}")).StatusCode);
    }

    /// <summary>
    /// Downloads a report and checks the xlsx content type. It also checks that a fresh client with
    /// no session gets 404 for that file name under /relatorios/. The first sheet is then read into
    /// rows of cell strings, header row first.
    /// </summary>
    static async Task<List<List<string>>> Planilha(Sessao s, string acao)
    {
        var resp = await s.Client.GetAsync("/View_RelatorioAgendas/" + acao);
        Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", resp.Content.Headers.ContentType!.MediaType);
        Assert.Equal(HttpStatusCode.NotFound, (await s.App.CreateClient().GetAsync("/relatorios/" + resp.Content.Headers.ContentDisposition!.FileName)).StatusCode);
        var folha = new XSSFWorkbook(await resp.Content.ReadAsStreamAsync()).GetSheetAt(0);
        // LastRowNum is the zero-based index of the last row, hence the + 1; every cell is read as
        // a string.
        return Enumerable.Range(0, folha.LastRowNum + 1).Select(i => folha.GetRow(i).Cells.Select(c => c.StringCellValue).ToList()).ToList();
    }

    [Fact]
    public async Task Relatorios_da_empresa_e_do_adm_com_as_planilhas()
    {
        var s = await app.NovaSessao();
        // The birth date falls on the 1st of the current month, so the client appears among the
        // birthdays.
        var nascimento = new DateTime(1990, DateTime.Today.Month, 1);
        int c = await Cliente(s, "Elisa Prado", nascimento);
        var amanha = DateTime.Today.AddDays(1).AddHours(10);
        var ontem = DateTime.Today.AddDays(-1).AddHours(10);
        // Creates one appointment tomorrow, one yesterday that counts as a miss, and one later
        // tomorrow that is cancelled with a reason, which writes a row to the altered table.
        await Agendar(s, c, s.IdServico, amanha);
        await Agendar(s, c, s.IdServico, ontem);
        int cancelado = await Agendar(s, c, s.IdServico, amanha.AddHours(6));
        int motivo = Convert.ToInt32(await app.Sql("INSERT INTO MotivosCancelamentoAgenda (descricao, idTipo) VALUES ('Cliente doente', 1); SELECT LAST_INSERT_ID();"));
        Assert.Equal(HttpStatusCode.NoContent, (await s.Client.DeleteAsync($"/api/Agendamentos/{cancelado}/1/{motivo}")).StatusCode);

        // An Adm session adds its own client and appointment. This lets the test check that they
        // stay out of the company's report while the Adm still sees other companies.
        var adm = await app.NovaSessao("Adm");
        await Agendar(adm, await Cliente(adm, "Otávio Reis"), adm.IdServico, amanha);
        string empresa = (string)(await app.Sql("SELECT nome FROM Empresas WHERE idEmpresa = @p0", s.EmpresaId))!;

        string html = await s.Html("/View_RelatorioAgendas/Index");
        // Splitting on <h2> gives the text before the first heading plus four sections, and each
        // section must mention the client. The third section holds the cancellation reason, and
        // the first must not list the Adm company's client.
        var secoes = html.Split("<h2>");
        Assert.Equal(5, secoes.Length);
        Assert.All(secoes.Skip(1), secao => Assert.Contains("Elisa Prado", secao));
        Assert.Contains("Cliente doente", secoes[3]);
        Assert.DoesNotContain("Otávio Reis", secoes[1]);
        foreach (var acao in new[] { "AgendamentosExcel", "AniversariantesExcel", "CancelamentosExcel", "FaltasExcel" })
            Assert.Contains($"href=\"/View_RelatorioAgendas/{acao}\"", html);

        string admHtml = await adm.Html("/View_RelatorioAgendas/Index");
        Assert.Contains("Elisa Prado", admHtml);
        Assert.Contains(empresa, admHtml);

        // The cancelled appointment's row in the altered table opens its details for both the
        // owner and the Adm. A third company's session gets 404 on details, edit, delete and a
        // forged edit post.
        int alterado = Convert.ToInt32(await app.Sql("SELECT id FROM Agendamentos_alterados WHERE idEmpresa = @p0", s.EmpresaId));
        string detalhes = await s.Html($"/View_RelatorioAgendas/Details/{alterado}");
        Assert.Contains("Cliente doente", detalhes);
        Assert.Contains("Elisa Prado", detalhes);
        Assert.Contains("Cliente doente", await adm.Html($"/View_RelatorioAgendas/Details/{alterado}"));
        var outra = await app.NovaSessao();
        foreach (var acao in new[] { "Details", "Edit", "Delete" })
            Assert.Equal(HttpStatusCode.NotFound, (await outra.Client.GetAsync($"/View_RelatorioAgendas/{acao}/{alterado}")).StatusCode);
        var resp = await outra.Enviar($"/View_RelatorioAgendas/Edit/{alterado}", new() { ["id"] = alterado.ToString(), ["idEmpresa"] = outra.EmpresaId.ToString(), ["motivo"] = "outro" });
        Assert.Equal(HttpStatusCode.NotFound, resp.StatusCode);

        string Data(DateTime d) => d.ToString(Br);
        // The expected birthday row is reused for the Adm sheet with the company name in front.
        var linha = new List<string> { "Elisa Prado", "cli@teste.example", "11999990000", Data(nascimento) };
        // Each sheet is compared whole, as a header plus exactly one data row. So the past and
        // cancelled appointments are not in the appointments sheet, and the miss appears only in
        // the absences sheet, dated yesterday.
        Assert.Equal(new[] { new List<string> { "Profissional", "Confirmou Presença?", "Cliente", "Telefone", "Serviço" }, new() { "Ana Souza", "NÃO", "Elisa Prado", "11999990000", "Limpeza de pele" } }, await Planilha(s, "AgendamentosExcel"));
        Assert.Equal(new[] { new List<string> { "Nome", "E-mail", "Telefone", "Data Nascimento" }, linha }, await Planilha(s, "AniversariantesExcel"));
        Assert.Equal(new[] { new List<string> { "Ação", "Motivo", "Data", "Cliente", "Profissional", "Serviço" }, new() { "Cancelamento", "Cliente doente", Data(amanha.AddHours(6)), "Elisa Prado", "Ana Souza", "Limpeza de pele" } }, await Planilha(s, "CancelamentosExcel"));
        Assert.Equal(new[] { new List<string> { "Data", "Cliente", "Telefone", "Serviço" }, new() { Data(ontem), "Elisa Prado", "11999990000", "Limpeza de pele" } }, await Planilha(s, "FaltasExcel"));

        // The Adm birthday sheet gains a leading company column and must contain this client's row
        // among others.
        var admPlanilha = await Planilha(adm, "AniversariantesExcel");
        Assert.Equal(new List<string> { "Empresa", "Nome", "E-mail", "Telefone", "Data Nascimento" }, admPlanilha[0]);
        Assert.Contains(linha.Prepend(empresa).ToList(), admPlanilha);
    }

    [Fact]
    public async Task Historico_do_cliente_com_e_sem_agendamentos()
    {
        var s = await app.NovaSessao();
        int c = await Cliente(s, "Fábio Nunes");
        int semAgenda = await Cliente(s, "Gisele Torres");
        await Agendar(s, c, s.IdServico, DateTime.Today.AddDays(3).AddHours(10));

        // The history page is server HTML whose client select is filled from the clients API by
        // fetch.
        string pagina = await s.Html("/api/View_Historicos");
        Assert.Contains("<select id=\"cliente\"", pagina);
        Assert.Contains("fetch('/api/View_Clientes')", pagina);
        // The name comes back capitalised as inserted, because this client was added by SQL rather
        // than through the form.
        Assert.Contains($"{{\"idCliente\":{c},\"nome\":\"Fábio Nunes\"}}", await Json(s, "/api/View_Clientes"));

        // The client's only appointment returns the professional, the service and the attendance
        // as text.
        var h = Assert.Single(JsonDocument.Parse(await Json(s, $"/api/View_Historicos/{c}")).RootElement.EnumerateArray());
        Assert.Equal("Ana Souza", h.GetProperty("nomeProfissional").GetString());
        Assert.Equal("Limpeza de pele", h.GetProperty("descricao").GetString());
        Assert.Equal("NÃO", h.GetProperty("s_Presenca").GetString());
        // A client with no appointments gets a one-element array holding a message instead of an
        // empty array.
        Assert.Equal("[\"Nenhum agendamento encontrado!\"]", await Json(s, $"/api/View_Historicos/{semAgenda}"));
        Assert.Equal(HttpStatusCode.NotFound, (await (await app.NovaSessao()).Client.GetAsync($"/api/View_Historicos/{c}")).StatusCode);
    }

    [Fact]
    public async Task Emails_de_confirmacao_e_de_nova_senha_chegam_ao_maildir()
    {
        var s = await app.NovaSessao();
        // Counts files in the maildir new folder that mention this session's address and carry the
        // given subject line.
        int Mensagens(string assunto) => Directory.GetFiles(Path.Combine(app.Maildir, "new"))
            .Count(f => File.ReadAllText(f) is var m && m.Contains(s.Email) && m.Contains("Subject: " + assunto));
        // Posts the Identity page form with only Input.Email, passing the page path to Enviar as
        // well.
        Task Enviar(string pagina) => s.Enviar(pagina, new() { ["Input.Email"] = s.Email }, pagina);

        await Enviar("/Identity/Account/ResendEmailConfirmation");
        Assert.Equal(1, Mensagens("Confirm your email"));

        // A password reset sends nothing while the address is unconfirmed. After EmailConfirmed is
        // set by SQL, the same request sends exactly one message.
        await Enviar("/Identity/Account/ForgotPassword");
        Assert.Equal(0, Mensagens("Reset your password"));
        await app.Sql("UPDATE AspNetUsers SET EmailConfirmed = 1 WHERE Email = @p0", s.Email);
        await Enviar("/Identity/Account/ForgotPassword");
        Assert.Equal(1, Mensagens("Reset your password"));
    }
}
