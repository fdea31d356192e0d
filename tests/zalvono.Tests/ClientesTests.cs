/*
 * Drives the client-registration screens end to end through an authenticated session from the
 * shared app fixture, checking both the rendered HTML and the rows written to the database.
 * Submeter is the core helper: it scrapes the first form inside the page's main element, rebuilds
 * the fields a browser would post, applies overrides and posts to the form's action. CriarCliente
 * builds on Submeter and Local to create a client and read its id back from the redirect, and the
 * other test classes import these helpers statically. Each test starts its own session through
 * NovaSessao, and the SQL checks filter by that session's company or by the ids it created.
 */
using System.Net;
using System.Text.RegularExpressions;

namespace zalvono.Tests;

/// <summary>
/// xUnit gives every class in the "app" collection one shared AppFixture and does not run those
/// classes in parallel with each other.
/// </summary>
[Collection("app")]
public class ClientesTests
{
    readonly AppFixture app;
    public ClientesTests(AppFixture app) => this.app = app;

    /// <summary>
    /// Abre a página, lê o formulário do conteúdo (inputs e a opção escolhida de cada select, como o
    /// navegador), troca os campos dados e o envia para o action do formulário.
    /// </summary>
    public static async Task<HttpResponseMessage> Submeter(Sessao s, string pagina, Dictionary<string, string?>? mudar = null)
    {
        string html = await s.Html(pagina);
        // Only forms at or after the first "<main" are candidates, and the first one found is
        // used. Group 1 holds its action URL and group 2 its inner markup, matched lazily up to
        // the first closing form tag. The page must contain "<main", since IndexOf gives -1
        // otherwise and the slice throws.
        var form = Regex.Match(html[html.IndexOf("<main")..], "<form[^>]*action=\"([^\"]*)\"[^>]*>(.*?)</form>", RegexOptions.Singleline);
        var campos = new Dictionary<string, string?>();
        // Every input with a name is collected, whatever its type. A missing value attribute
        // becomes an empty string, and a later input with the same name overwrites an earlier one.
        foreach (Match i in Regex.Matches(form.Groups[2].Value, "<input[^>]*>"))
        {
            string? nome = Atributo(i.Value, "name");
            // The antiforgery token is left out, so the dictionary holds only the form's own
            // fields when it goes to Enviar together with the page path.
            if (nome != null && nome != "__RequestVerificationToken") campos[nome] = Atributo(i.Value, "value") ?? "";
        }
        // Selects are read after inputs, so a select replaces an input of the same name.
        foreach (Match sel in Regex.Matches(form.Groups[2].Value, "<select[^>]*name=\"([^\"]*)\"[^>]*>(.*?)</select>", RegexOptions.Singleline))
        {
            var opcoes = Regex.Matches(sel.Groups[2].Value, "<option[^>]*>");
            // As in a browser, the option whose tag contains "selected" wins, otherwise the first
            // option. The check is a plain substring test on the option tag, and a select with no
            // options makes First throw.
            var op = opcoes.FirstOrDefault(o => o.Value.Contains("selected")) ?? opcoes.First();
            // An option without a value attribute yields null for that field.
            campos[sel.Groups[1].Value] = Atributo(op.Value, "value");
        }
        // Overrides are applied last, so they replace scraped values and can add fields the form
        // lacks. A null mudar means no changes.
        foreach (var m in mudar ?? new()) campos[m.Key] = m.Value;
        return await s.Enviar(form.Groups[1].Value, campos, pagina);
    }

    static string? Atributo(string tag, string nome)
    {
        // The \b before the attribute name keeps it from matching inside a longer word, so looking
        // up name skips idname. For <input name="rg" value="123"> and nome "value" the result is
        // "123". Only the first match counts, and an attribute without double quotes is not found.
        var m = Regex.Match(tag, $"\\b{nome}=\"([^\"]*)\"");
        return m.Success ? m.Groups[1].Value : null;
    }

    /// <summary>
    /// Asserts a 302 and returns the Location exactly as sent, so relative paths stay relative and
    /// can be compared with literal routes.
    /// </summary>
    public static string Local(HttpResponseMessage r)
    {
        Assert.Equal(HttpStatusCode.Redirect, r.StatusCode);
        return r.Headers.Location!.OriginalString;
    }

    /// <summary>
    /// Baseline valid payload for the create form. nascimento may be null so that the birth date is
    /// posted as null. The origin and service ids come from the session, so they belong to its
    /// company.
    /// </summary>
    static Dictionary<string, string?> Cliente(Sessao s, string nome, string? nascimento) => new()
    {
        ["nomeCompleto"] = nome, ["rg"] = "1234567", ["cpf"] = "12345678901", ["dtNascimento"] = nascimento,
        ["email"] = "joana@teste.example", ["telefone"] = "11 98888-7777", ["tipo"] = "1",
        ["idTrafego"] = s.IdTrafego.ToString(), ["idServico"] = s.IdServico.ToString(), ["agendamento"] = "1",
    };

    /// <summary>
    /// Creates a client through the entry form with entrada=1 and returns its id. The create must
    /// redirect, and the id is the last path segment of the Location, so a Location ending in /42
    /// gives 42. A query string after the number would make int.Parse throw.
    /// </summary>
    public static async Task<int> CriarCliente(Sessao s, string nome, string? nascimento = "1990-05-10")
    {
        var r = await Submeter(s, "/ClientesCompleto/Create?entrada=1", Cliente(s, nome, nascimento));
        return int.Parse(Local(r).Split('/').Last());
    }

    [Fact]
    public async Task Cria_cliente_com_telefone_e_oportunidade_e_abre_a_ficha()
    {
        // Before anything is posted, the create form must already show the session's seeded origin
        // and service options and the phone type text.
        var s = await app.NovaSessao();
        string form = await s.Html("/ClientesCompleto/Create?entrada=1");
        Assert.Contains("Instagram", form);
        Assert.Contains("Limpeza de pele", form);
        Assert.Contains("MOVEL", form);

        int id = await CriarCliente(s, "Joana Prado");

        // CONCAT_WS joins the columns with a pipe, so a whole row is compared as one string. The
        // name is expected in lower case although it was posted capitalised.
        Assert.Equal($"{s.EmpresaId}|joana prado|joana@teste.example|1234567|12345678901|1990-05-10",
            await app.Sql("SELECT CONCAT_WS('|', idEmpresa, nomeCompleto, email, rg, cpf, dtNascimento) FROM Clientes WHERE idCliente = @p0", id));
        // The phone is stored in its own table keyed by the client, with the type kept as the
        // posted number.
        Assert.Equal("11 98888-7777|1", await app.Sql("SELECT CONCAT_WS('|', telefone, tipo) FROM Telefones WHERE idCliente = @p0", id));
        // Creating a client also records an opportunity with the company, service, origin and
        // scheduling flag from the form, and with a contact date set.
        Assert.Equal($"{s.EmpresaId}|{s.IdServico}|{s.IdTrafego}|1",
            await app.Sql("SELECT CONCAT_WS('|', idEmpresa, idServico, idTrafego, agendamento) FROM Oportunidades WHERE idCliente = @p0 AND dataContato IS NOT NULL", id));

        // The details page shows the birth date in day/month/year form and links to this client's
        // clinical-history, treatment and habits pages.
        string html = await s.Html($"/ClientesCompleto/Details/{id}");
        Assert.Contains("10/05/1990", html);
        Assert.Contains($"/Historico_Clinico/Details?idCliente={id}", html);
        Assert.Contains($"/Tratamento_Estetico/Details?idCliente={id}", html);
        Assert.Contains($"/Habitos/Details?idCliente={id}", html);
        // The edit link carries entrada=1 and the current field values in its query string. The
        // editing test later opens the form from such a link.
        Assert.Matches($"/ClientesCompleto/Edit/{id}\\?entrada=1&[^\"]*rg=1234567[^\"]*dtNascimento=1990-05-10", html);
        Assert.Contains($"/ClientesCompleto/Delete/{id}?", html);
    }

    [Fact]
    public async Task Cadastro_recusa_sem_tipo_sem_origem_e_nome_repetido_e_entrada_0_volta_as_oportunidades()
    {
        var s = await app.NovaSessao();
        await CriarCliente(s, "Joana Prado");

        // Each tuple blanks or changes one field of an otherwise valid payload and gives the
        // message expected on the re-rendered form. The duplicate case differs from the existing
        // name only in letter case, so the check must ignore case.
        foreach (var (campo, valor, mensagem) in new[] {
            ("tipo", "", "é necessário o telefone e tipo de telefone"),
            ("idTrafego", "", "é necessário selecionar o origem de entrada"),
            ("nomeCompleto", "JOANA prado", "Cliente já cadastrado"),
            ("email", "", "The E-mail field is required.") })
        {
            // A null birth date is used throughout, so the final create also shows that the date
            // is optional.
            var dados = Cliente(s, "Outra Pessoa", null);
            dados[campo] = valor;
            var r = await Submeter(s, "/ClientesCompleto/Create?entrada=1", dados);
            // A rejected create answers 200 with the form again instead of redirecting. The body
            // is HTML-decoded because the messages contain accented characters that may arrive as
            // entities.
            Assert.Equal(HttpStatusCode.OK, r.StatusCode);
            Assert.Contains(mensagem, WebUtility.HtmlDecode(await r.Content.ReadAsStringAsync()));
        }
        // None of the four rejected posts may have written a row: the company still has only its
        // first client.
        Assert.Equal(1, await app.Contar("SELECT COUNT(*) FROM Clientes WHERE idEmpresa = @p0", s.EmpresaId));

        // With entrada=0 the same form redirects to the opportunities list instead of the client
        // details.
        var resp = await Submeter(s, "/ClientesCompleto/Create?entrada=0", Cliente(s, "Outra Pessoa", null));
        Assert.Equal("/View_Oportunidades/Index", Local(resp));
        // The name is stored in lower case and the missing birth date as NULL.
        Assert.Equal(1, await app.Contar("SELECT COUNT(*) FROM Clientes WHERE nomeCompleto = 'outra pessoa' AND dtNascimento IS NULL AND idEmpresa = @p0", s.EmpresaId));
    }

    [Fact]
    public async Task Listas_e_detalhes_mostram_os_clientes_da_empresa()
    {
        var s = await app.NovaSessao();
        int id = await CriarCliente(s, "Joana Prado");

        string lista = await s.Html("/View_Clientes/Index");
        Assert.Contains("joana prado", lista);
        // The edit link lists every field in a fixed order, URL-encoded with spaces as %20, and
        // gives the phone type as text rather than the posted number.
        Assert.Matches($"/ClientesCompleto/Edit/{id}\\?entrada=1&idtelefone=\\d+&idEmpresa={s.EmpresaId}&nomeCompleto=joana%20prado&rg=1234567&cpf=12345678901&dtNascimento=1990-05-10&email=joana@teste.example&telefone=11%2098888-7777&tipo=MOVEL\"", lista);
        Assert.Contains($"/ClientesCompleto/Details/{id}\"", lista);
        // A client inserted straight into the table with no phone must still appear in the
        // complete index. That index shows names capitalised word by word even though they are
        // stored in lower case.
        await app.Sql("INSERT INTO Clientes (idEmpresa, nomeCompleto) VALUES (@p0, 'sem telefone')", s.EmpresaId);
        string completo = await s.Html("/ClientesCompleto/Index");
        Assert.Contains("Joana Prado", completo);
        Assert.Contains("Sem Telefone", completo);
        // The details page of the list view shows the e-mail and the formatted birth date.
        string detalhes = await s.Html($"/View_Clientes/Details/{id}");
        Assert.Contains("joana@teste.example", detalhes);
        Assert.Contains("10/05/1990", detalhes);
    }

    [Fact]
    public async Task Edita_cliente_pelo_link_da_lista()
    {
        var s = await app.NovaSessao();
        int id = await CriarCliente(s, "Joana Prado");
        // The href of this client's edit link is scraped from the list, so the edit form opens
        // with the query values the list put there.
        string editar = Regex.Match(await s.Html("/View_Clientes/Index"), $"href=\"(/ClientesCompleto/Edit/{id}\\?[^\"]*)\"").Groups[1].Value;

        // Only the changed fields are overridden, the rest come from the scraped form, and the
        // response must redirect back to the list.
        var r = await Submeter(s, editar, new() { ["nomeCompleto"] = "joana prado lima", ["telefone"] = "11 3333-4444", ["tipo"] = "2", ["dtNascimento"] = "1991-06-20" });
        Assert.Equal("/View_Clientes", Local(r));
        Assert.Equal($"{s.EmpresaId}|joana prado lima|joana@teste.example|1234567|12345678901|1991-06-20",
            await app.Sql("SELECT CONCAT_WS('|', idEmpresa, nomeCompleto, email, rg, cpf, dtNascimento) FROM Clientes WHERE idCliente = @p0", id));
        Assert.Equal("11 3333-4444|2", await app.Sql("SELECT CONCAT_WS('|', telefone, tipo) FROM Telefones WHERE idCliente = @p0", id));

        // Pela ficha do cliente (entrada=1) o formulário vem com os mesmos campos; com entrada=0 volta às oportunidades
        editar = Regex.Match(await s.Html($"/ClientesCompleto/Details/{id}"), "href=\"(/ClientesCompleto/Edit/[^\"]*)\"").Groups[1].Value;
        // entrada=0 is forced on top of the scraped form, so the redirect goes to the
        // opportunities list. The CPF changes, while the name, RG, birth date and phone type saved
        // by the first edit persist.
        r = await Submeter(s, editar, new() { ["entrada"] = "0", ["cpf"] = "98765432100" });
        Assert.Equal("/View_Oportunidades", Local(r));
        Assert.Equal("joana prado lima|1234567|98765432100|1991-06-20|2", await app.Sql(
            "SELECT CONCAT_WS('|', c.nomeCompleto, c.rg, c.cpf, c.dtNascimento, t.tipo) FROM Clientes c JOIN Telefones t ON t.idCliente = c.idCliente WHERE c.idCliente = @p0", id));

        // Sem e-mail o modelo é inválido: o formulário volta, sem gravar
        r = await Submeter(s, editar, new() { ["email"] = "", ["rg"] = "0000000" });
        Assert.Equal(HttpStatusCode.OK, r.StatusCode);
        // The RG value is used only by this attempt, so a zero count across all clients shows
        // nothing was saved.
        Assert.Equal(0, await app.Contar("SELECT COUNT(*) FROM Clientes WHERE rg = '0000000'"));
    }

    [Fact]
    public async Task Exclui_cliente_pelo_link_da_lista()
    {
        var s = await app.NovaSessao();
        int id = await CriarCliente(s, "Joana Prado");
        // The delete link from the list also carries a query string, and a GET on it shows a
        // confirmation page with the client's name.
        string excluir = Regex.Match(await s.Html("/View_Clientes/Index"), $"href=\"(/ClientesCompleto/Delete/{id}\\?[^\"]*)\"").Groups[1].Value;
        Assert.Contains("joana prado", await s.Html(excluir));

        // Submeter posts the confirmation form unchanged, and the response redirects to the
        // complete client index.
        Assert.Equal("/ClientesCompleto", Local(await Submeter(s, excluir)));
        // Both counts are added together, so zero means the client and its phone rows were removed
        // together.
        Assert.Equal(0, await app.Contar("SELECT (SELECT COUNT(*) FROM Clientes WHERE idCliente = @p0) + (SELECT COUNT(*) FROM Telefones WHERE idCliente = @p0)", id));
    }

    [Fact]
    public async Task Cliente_de_outra_empresa_nao_e_visto_nem_alterado()
    {
        var dona = await app.NovaSessao();
        int id = await CriarCliente(dona, "Joana Prado");
        // A second session with the Adm_local role tries every access path to the first session's
        // client and must be refused each time.
        var outra = await app.NovaSessao("Adm_local");

        foreach (var url in new[] { $"/ClientesCompleto/Details/{id}", $"/View_Clientes/Details/{id}" })
            Assert.Equal(HttpStatusCode.NotFound, (await outra.Client.GetAsync(url)).StatusCode);
        // Contar is used here only to fetch the phone id, so the forged edit names a real phone
        // row.
        int tel = (int)await app.Contar("SELECT idTelefone FROM Telefones WHERE idCliente = @p0", id);
        // The edit is posted directly with hand-made fields, and the app must answer 404 rather
        // than apply or validate them.
        var r = await outra.Enviar($"/ClientesCompleto/Edit/{id}", new() { ["idCliente"] = id.ToString(), ["idTelefone"] = tel.ToString(),
            ["nomeCompleto"] = "invadido", ["email"] = "x@x.example", ["tipo"] = "1", ["entrada"] = "1" });
        Assert.Equal(HttpStatusCode.NotFound, r.StatusCode);
        Assert.Equal(HttpStatusCode.NotFound, (await outra.Enviar($"/ClientesCompleto/Delete/{id}", new())).StatusCode);
        // Even when the owner company's id is named in the body, the other session cannot create a
        // client through the list view.
        Assert.Equal(HttpStatusCode.NotFound, (await outra.Enviar("/View_Clientes/Create", new() { ["idEmpresa"] = dona.EmpresaId.ToString(), ["nomeCompleto"] = "invadido" })).StatusCode);
        // The stored name is unchanged, so the forged edit wrote nothing.
        Assert.Equal("joana prado", await app.Sql("SELECT nomeCompleto FROM Clientes WHERE idCliente = @p0", id));
        // Neither the list page nor the JSON API may include the other company's client.
        Assert.DoesNotContain("joana prado", await outra.Html("/View_Clientes/Index"));
        Assert.DoesNotContain("joana prado", await outra.Html("/api/View_Clientes"));
    }

    [Fact]
    public async Task Administrador_cadastra_ve_a_empresa_de_cada_cliente_e_id_inexistente_e_404()
    {
        var s = await app.NovaSessao();
        await CriarCliente(s, "Joana Prado");
        // An Adm session creates a client, which is stored under the Adm's own company.
        var adm = await app.NovaSessao("Adm");
        int id = await CriarCliente(adm, "Lia Adm");
        Assert.Equal(adm.EmpresaId, await app.Contar("SELECT idEmpresa FROM Clientes WHERE idCliente = @p0", id));

        string html = await adm.Html("/ClientesCompleto/Index");
        // The admin's complete index lists clients from every company. Each name is followed in
        // the next cell by its company name, read back from the Empresas table.
        foreach (var (nome, empresa) in new[] { ("Joana Prado", s.EmpresaId), ("Lia Adm", adm.EmpresaId) })
            Assert.Matches($"<td>{nome}</td>\\s*<td>{await app.Sql("SELECT nome FROM Empresas WHERE idEmpresa = @p0", empresa)}</td>", html);
        // An id that does not exist answers 404 even for the admin.
        Assert.Equal(HttpStatusCode.NotFound, (await adm.Client.GetAsync("/ClientesCompleto/Details/999999")).StatusCode);
    }

    [Fact]
    public async Task Aniversariantes_sao_so_os_do_mes()
    {
        var s = await app.NovaSessao();
        // The result depends on today's month. mes % 12 + 1 is always a different month: December
        // (12) wraps to January (1), and May (5) becomes June (6).
        int mes = DateTime.Today.Month;
        await CriarCliente(s, "Ana Mesmo Mes", $"1985-{mes:00}-01");
        await CriarCliente(s, "Bia Outro Mes", $"1985-{mes % 12 + 1:00}-01");
        await CriarCliente(s, "Caio Sem Data", null);

        // Index2 must list only clients born in the current month, with the date in day/month/year
        // form. A client with no birth date is left out.
        string html = await s.Html("/View_Clientes/Index2");
        Assert.Contains("ana mesmo mes", html);
        Assert.Contains($"01/{mes:00}/1985", html);
        Assert.DoesNotContain("bia outro mes", html);
        Assert.DoesNotContain("caio sem data", html);
    }

    [Fact]
    public async Task Api_lista_id_e_nome_em_ordem()
    {
        var s = await app.NovaSessao();
        int b = await CriarCliente(s, "Bruna Costa");
        // The second client is created later but its name sorts first. Matching the exact JSON
        // therefore shows that the API orders by name, returns lower-case names and exposes only
        // id and name.
        int a = await CriarCliente(s, "Alice Dias");

        string json = await (await s.Client.GetAsync("/api/View_Clientes")).Content.ReadAsStringAsync();
        Assert.Equal($"[{{\"idCliente\":{a},\"nome\":\"alice dias\"}},{{\"idCliente\":{b},\"nome\":\"bruna costa\"}}]", json);
    }
}
