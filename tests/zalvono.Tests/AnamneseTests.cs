/*
 * Integration tests for the three anamnesis forms (clinical history, aesthetic treatment and
 * habits), each run through a signed-in session. Every test creates a fresh company user and
 * client, follows Details to the Create redirect and posts the form. It then checks the stored row
 * with a single CONCAT_WS query and the rendered details page, and finally edits the record and
 * checks again.
 */
using System.Net;
using static zalvono.Tests.ClientesTests;

namespace zalvono.Tests;

/// <summary>
/// Shares the single AppFixture of the "app" collection, so these tests run one at a time against
/// the same app and database.
/// </summary>
[Collection("app")]
public class AnamneseTests
{
    readonly AppFixture app;
    public AnamneseTests(AppFixture app) => this.app = app;

    /// <summary>Pela ficha do cliente: Details sem registro leva ao Create, cujo formulário é enviado.</summary>
    async Task<(Sessao, int, HttpResponseMessage)> Criar(string controller, Dictionary<string, string?> campos)
    {
        // Returns the session, the new client id and the response to the Create post, so each test
        // continues from that redirect.
        var s = await app.NovaSessao();
        int c = await CriarCliente(s, "Rita Alves");
        var r = await s.Client.GetAsync($"/{controller}/Details?idCliente={c}");
        // No record exists yet, so Details must answer with a redirect to Create for this client.
        Assert.Equal($"/{controller}/Create?idCliente={c}", Local(r));
        return (s, c, await Submeter(s, Local(r), campos));
    }

    [Fact]
    public async Task Historico_clinico_cria_segue_para_o_tratamento_mostra_e_edita()
    {
        // Unlike the other forms, clinical history continues to the aesthetic treatment Create for
        // the same client, and that form must already carry the client id.
        var (s, c, r) = await Criar("Historico_Clinico", new() { ["tratamentoMedico"] = "1", ["tratamentoMedicoQuais"] = "Fisioterapia", ["usaMedicamento"] = "0" });
        Assert.Equal($"/Tratamento_Estetico/Create?idCliente={c}", Local(r));
        Assert.Contains($"name=\"idCliente\" value=\"{c}\"", await s.Html(Local(r)));
        // CONCAT_WS joins the columns with | and IFNULL writes - for null columns, so
        // "1|Fisioterapia|0|-|-" means the medication detail and hipertensao stayed null.
        string sql = "SELECT CONCAT_WS('|', tratamentoMedico, tratamentoMedicoQuais, usaMedicamento, IFNULL(usaMedicamentoQuais, '-'), IFNULL(hipertensao, '-')) FROM tb_historicoclinico WHERE idCliente = @p0";
        Assert.Equal("1|Fisioterapia|0|-|-", await app.Sql(sql, c));

        string html = await s.Html($"/Historico_Clinico/Details?idCliente={c}");
        Assert.Matches("tratamento médico\\?</b>\\s*Sim", html);
        Assert.Matches("Usa algum medicamento\\?</b>\\s*Não", html);
        Assert.Contains("Fisioterapia", html);

        r = await Submeter(s, $"/Historico_Clinico/Edit?idCliente={c}", new() { ["usaMedicamento"] = "1", ["usaMedicamentoQuais"] = "Losartana" });
        Assert.Equal($"/ClientesCompleto/Details/{c}", Local(r));
        // After the edit only the third and fourth parts change, so the columns that were not sent
        // keep their earlier values.
        Assert.Equal("1|Fisioterapia|1|Losartana|-", await app.Sql(sql, c));
    }

    [Fact]
    public async Task Tratamento_estetico_cria_volta_a_ficha_mostra_e_edita()
    {
        var (s, c, r) = await Criar("Tratamento_Estetico", new() { ["cirurgiaEstetica"] = "1", ["cirurgiaEsteticaQuais"] = "Rinoplastia", ["usoAcido"] = "0" });
        Assert.Equal($"/ClientesCompleto/Details/{c}", Local(r));
        string sql = "SELECT CONCAT_WS('|', cirurgiaEstetica, cirurgiaEsteticaQuais, usoAcido, IFNULL(implanteDentario, '-'), IFNULL(implanteDentarioQual, '-')) FROM tb_tratamentoesteticocirurgico WHERE idCliente = @p0";
        Assert.Equal("1|Rinoplastia|0|-|-", await app.Sql(sql, c));

        string html = await s.Html($"/Tratamento_Estetico/Details?idCliente={c}");
        Assert.Matches("Cirurgia Plástica Estética\\?</dt>\\s*<dd>Sim", html);
        Assert.Matches("uso de algum ácido\\?</dt>\\s*<dd>Não", html);
        Assert.Contains("Rinoplastia", html);

        r = await Submeter(s, $"/Tratamento_Estetico/Edit?idCliente={c}", new() { ["implanteDentario"] = "1", ["implanteDentarioQual"] = "Molar" });
        Assert.Equal($"/ClientesCompleto/Details/{c}", Local(r));
        Assert.Equal("1|Rinoplastia|0|1|Molar", await app.Sql(sql, c));
    }

    [Fact]
    public async Task Habitos_cria_volta_a_ficha_mostra_e_edita()
    {
        var (s, c, r) = await Criar("Habitos", new() { ["tabagismo"] = "0", ["alimentacao"] = "0", ["funcionamentoIntestinal"] = "2",
            ["qualidadeSono"] = "2", ["qualidadeSonoHorasNoite"] = "6", ["temFilhos"] = "1", ["temFilhosQuantos"] = "2", ["temFilhosIdade"] = "3 e 5" });
        Assert.Equal($"/ClientesCompleto/Details/{c}", Local(r));
        string sql = "SELECT CONCAT_WS('|', tabagismo, alimentacao, funcionamentoIntestinal, qualidadeSono, qualidadeSonoHorasNoite, temFilhos, temFilhosQuantos, temFilhosIdade, IFNULL(gestante, '-')) FROM tb_habitos WHERE idCliente = @p0";
        // The expected string checks that select ids are stored as their numbers, and the page
        // below must render 2 as Péssima for sleep and as constipation for the bowel field.
        Assert.Equal("0|0|2|2|6|1|2|3 e 5|-", await app.Sql(sql, c));

        string html = await s.Html($"/Habitos/Details?idCliente={c}");
        Assert.Matches("Fuma\\?</b>\\s*Não", html);
        Assert.Matches("Alimentação:</b>\\s*Boa", html);
        Assert.Matches("Qualidade do sono:</b>\\s*Péssima", html);
        Assert.Contains("Constipação Intestinal (Intestino Preso)", html);
        Assert.Contains($"/Habitos/Edit?idCliente={c}", html);

        r = await Submeter(s, $"/Habitos/Edit?idCliente={c}", new() { ["alimentacao"] = "1", ["gestante"] = "0" });
        Assert.Equal($"/ClientesCompleto/Details/{c}", Local(r));
        // alimentacao goes from 0 to 1 and gestante from null to 0, while every other part stays
        // unchanged.
        Assert.Equal("0|1|2|2|6|1|2|3 e 5|0", await app.Sql(sql, c));
    }

    [Theory]
    [InlineData("Historico_Clinico", "tb_historicoclinico")]
    [InlineData("Tratamento_Estetico", "tb_tratamentoesteticocirurgico")]
    public async Task Lista_e_exclui(string controller, string tabela)
    {
        var s = await app.NovaSessao();
        int c = await CriarCliente(s, "Rita Alves");
        // The row is inserted directly with only idCliente, and the scalar that Sql returns is the
        // result of SELECT LAST_INSERT_ID().
        int id = Convert.ToInt32(await app.Sql($"INSERT INTO {tabela} (idCliente) VALUES (@p0); SELECT LAST_INSERT_ID();", c));

        Assert.Contains($"/{controller}/Edit?idCliente={c}\"", await s.Html($"/{controller}/Index"));
        // The delete must redirect to the controller's index, after which the row count for that
        // id has to be 0.
        Assert.Equal($"/{controller}", Local(await Submeter(s, $"/{controller}/Delete/{id}")));
        Assert.Equal(0, await app.Contar($"SELECT COUNT(*) FROM {tabela} WHERE id = @p0", id));
    }
}
