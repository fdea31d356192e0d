/*
 * Tests for registration, the Portuguese error messages, the anonymous redirect to login and the
 * clinical history details page, each using a fresh session from the shared fixture.
 */
using System.Net;

namespace zalvono.Tests;

[Collection("app")]
public class CadastroTests
{
    readonly AppFixture app;
    public CadastroTests(AppFixture app) => this.app = app;

    [Fact]
    public async Task Cadastro_com_empresa_entra_e_ve_a_pagina_inicial()
    {
        var s = await app.NovaSessao();

        // Contar reads the stored EmpresaId as a number so it can be compared with the company the
        // user chose.
        Assert.Equal(s.EmpresaId, await app.Contar("SELECT EmpresaId FROM AspNetUsers WHERE Email = @p0", s.Email));
        Assert.Equal("User", await app.Sql("SELECT r.Name FROM AspNetUserRoles ur JOIN AspNetRoles r ON r.Id = ur.RoleId JOIN AspNetUsers u ON u.Id = ur.UserId WHERE u.Email = @p0", s.Email));
        string html = await s.Html("/");
        Assert.Contains("Bem-vindo", html);
        Assert.Contains(s.Email, html);
        Assert.Contains("/View_Clientes/Index", html);
    }

    [Fact]
    public async Task Cadastro_mostra_os_erros_em_portugues()
    {
        var s = await app.NovaSessao();
        // A second Sessao with the same email starts without cookies, so it reaches the register
        // form as a visitor.
        var anonimo = new Sessao(app, s.EmpresaId, s.Email);

        // Registering an email that is already in use returns the form with status 200 and the
        // translated duplicate message.
        var resp = await anonimo.Cadastrar(s.Email, "Senha@123", "Senha@123", s.EmpresaId);
        Assert.Equal(HttpStatusCode.OK, resp.StatusCode);
        Assert.Contains("Esse nome de usuário ou e-mail já está sendo usado.", WebUtility.HtmlDecode(await resp.Content.ReadAsStringAsync()));

        resp = await anonimo.Cadastrar("outro" + s.Email, "Senha@123", "Senha@999", s.EmpresaId);
        Assert.Contains("A senha e confirmação de senha devem ser iguais!", WebUtility.HtmlDecode(await resp.Content.ReadAsStringAsync()));

        // A password with only lowercase letters fails Identity's uppercase rule, which is
        // reported through the Portuguese text.
        resp = await anonimo.Cadastrar("outro" + s.Email, "senha123", "senha123", s.EmpresaId);
        Assert.Contains("A senha deve conter letras maiúsculas.", WebUtility.HtmlDecode(await resp.Content.ReadAsStringAsync()));
    }

    [Fact]
    public async Task Visitante_anonimo_vai_para_o_login()
    {
        var resp = await app.CreateClient(new() { AllowAutoRedirect = false }).GetAsync("/");
        Assert.Equal(HttpStatusCode.Redirect, resp.StatusCode);
        Assert.StartsWith("/Identity/Account/Login", resp.Headers.Location!.PathAndQuery);
    }

    [Fact]
    public async Task Detalhes_do_historico_clinico_pela_view_compilada()
    {
        var s = await app.NovaSessao();
        // The row is inserted for client 987654 without creating that client, so the page is
        // checked only against the history row.
        await app.Sql("INSERT INTO tb_historicoclinico (idCliente, tratamentoMedico, tratamentoMedicoQuais, usaMedicamento) VALUES (987654, 1, 'Fisioterapia', 0)");

        string html = await s.Html("/Historico_Clinico/Details?idCliente=987654");
        Assert.Contains("Fisioterapia", html);
        Assert.Contains("goBack()", html);
        Assert.Contains("/Historico_Clinico/Edit?idCliente=987654", html);
    }
}
