/*
 * Test host that recreates a MariaDB database from the schema and sample scripts, starts a weather
 * stub and a local SMTP server on free ports, and points the app's configuration at them.
 * InitializeAsync must finish before any client is created, because ConfigureWebHost reads those
 * ports and the connection string. Sessao acts as a browser that keeps cookies and posts forms
 * with the antiforgery token, and NovaSessao builds a new company with its seed rows and a
 * registered user.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using MySqlConnector;

namespace zalvono.Tests;

/// <summary>
/// Ties the "app" name to this fixture, so every class marked [Collection("app")] gets the same
/// instance and the collection runs serially.
/// </summary>
[CollectionDefinition("app")]
public class AppCollection : ICollectionFixture<AppFixture> { }

/// <summary>
/// O programa com um banco MariaDB novo, criado de db/schema.sql e db/exemplo.sql, o substituto do
/// serviço de clima (stubs/weather) e um servidor SMTP local (aiosmtpd, com STARTTLS e Maildir).
/// </summary>
public class AppFixture : WebApplicationFactory<Program>, IAsyncLifetime
{
    /// <summary>
    /// Found once by walking up from the test binary's folder to the first directory that contains
    /// db/schema.sql.
    /// </summary>
    public static readonly string Raiz = AcharRaiz();
    /// <summary>
    /// ZALVONO_TEST_DB can override the database name, and the database is dropped and recreated at
    /// every start.
    /// </summary>
    static readonly string Banco = Environment.GetEnvironmentVariable("ZALVONO_TEST_DB") ?? "zalvono_test";
    /// <summary>
    /// This server string names no database, so InitializeAsync can drop and create the database
    /// before using it.
    /// </summary>
    static readonly string Servidor = "Server=127.0.0.1;Port=3306;User=zalvono;Password=zalvono";
    public string ConnectionString => $"{Servidor};Database={Banco}";
    /// <summary>
    /// A new Maildir path for each fixture keeps messages from earlier runs out of the checks.
    /// </summary>
    public string Maildir { get; } = Path.Combine(Path.GetTempPath(), "zalvono-mail-" + Guid.NewGuid().ToString("N"));
    public int PortaClima { get; } = PortaLivre();
    public int PortaSmtp { get; } = PortaLivre();
    readonly List<Process> processos = new();

    static string AcharRaiz()
    {
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!File.Exists(Path.Combine(dir!.FullName, "db", "schema.sql"))) dir = dir.Parent;
        return dir.FullName;
    }

    /// <summary>
    /// Binding to port 0 lets the OS pick a free loopback port, and the listener is stopped at once
    /// so that a stub server can take that port.
    /// </summary>
    static int PortaLivre()
    {
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int porta = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        return porta;
    }

    public async Task InitializeAsync()
    {
        using (var con = new MySqlConnection(Servidor))
        {
            await con.OpenAsync();
            // A single multi-statement script drops, creates and selects the database, then runs
            // the schema and the sample data, in that order because the data needs the tables.
            var script = $"DROP DATABASE IF EXISTS `{Banco}`; CREATE DATABASE `{Banco}`; USE `{Banco}`;\n"
                + File.ReadAllText(Path.Combine(Raiz, "db", "schema.sql")) + "\n"
                + File.ReadAllText(Path.Combine(Raiz, "db", "exemplo.sql"));
            await new MySqlCommand(script, con).ExecuteNonQueryAsync();
        }

        string cert = Environment.GetEnvironmentVariable("SSL_CERT_FILE") ?? "/tmp/zalvono-tests/cert.pem";
        string chave = Path.Combine(Path.GetDirectoryName(cert)!, "key.pem");
        // A self-signed localhost certificate is made only when none exists at the path, and its
        // key is expected beside it as key.pem.
        if (!File.Exists(cert))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(cert)!);
            Rodar("openssl", $"req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost -addext subjectAltName=DNS:localhost -keyout {chave} -out {cert}").WaitForExit();
        }
        // The Maildir gets its tmp, new and cur subfolders before the SMTP server writes into it.
        foreach (var sub in new[] { "tmp", "new", "cur" }) Directory.CreateDirectory(Path.Combine(Maildir, sub));
        processos.Add(Rodar("python3", $"{Path.Combine(Raiz, "stubs", "weather", "server.py")} {PortaClima}"));
        processos.Add(Rodar("/usr/bin/python3", $"-m aiosmtpd -n -l localhost:{PortaSmtp} --tlscert {cert} --tlskey {chave} -c aiosmtpd.handlers.Mailbox {Maildir}"));
        await EsperarPorta(PortaClima);
        await EsperarPorta(PortaSmtp);
    }

    static Process Rodar(string arquivo, string argumentos) =>
        Process.Start(new ProcessStartInfo(arquivo, argumentos) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true })!;

    /// <summary>
    /// Tries up to 100 connections 100 ms apart, about 10 seconds in all, before failing the
    /// fixture.
    /// </summary>
    static async Task EsperarPorta(int porta)
    {
        for (int i = 0; i < 100; i++)
        {
            try
            {
                using var c = new TcpClient();
                await c.ConnectAsync(IPAddress.Loopback, porta);
                return;
            }
            catch (SocketException) { await Task.Delay(100); }
        }
        throw new Exception($"A porta {porta} não abriu");
    }

    /// <summary>
    /// Points the app at the test database, the weather stub's URL and the local SMTP port.
    /// </summary>
    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("ConnectionStrings:ApplicationDbContextConnection", ConnectionString);
        builder.UseSetting("Clima:BaseUrl", $"http://127.0.0.1:{PortaClima}");
        builder.UseSetting("Email:Port", PortaSmtp.ToString());
    }

    /// <summary>
    /// Kills each child that is still running, together with its process tree, before the host is
    /// disposed.
    /// </summary>
    public new async Task DisposeAsync()
    {
        foreach (var p in processos)
        {
            if (!p.HasExited) p.Kill(true);
        }
        await base.DisposeAsync();
    }

    /// <summary>Executa SQL com parâmetros (@a, @b...) no banco de teste.</summary>
    public async Task<object?> Sql(string sql, params object?[] valores)
    {
        using var con = new MySqlConnection(ConnectionString);
        await con.OpenAsync();
        var cmd = new MySqlCommand(sql, con);
        for (int i = 0; i < valores.Length; i++) cmd.Parameters.AddWithValue("@p" + i, valores[i]);
        return await cmd.ExecuteScalarAsync();
    }

    public async Task<long> Contar(string sql, params object?[] valores) => Convert.ToInt64(await Sql(sql, valores));

    /// <summary>
    /// Uma empresa nova (com duas origens, dois serviços e dois profissionais, como o exemplo) e um
    /// usuário dela, cadastrado pela página de cadastro; com outro papel, ele entra de novo pela
    /// página de login para que o papel valha.
    /// </summary>
    public async Task<Sessao> NovaSessao(string papel = "User")
    {
        // Six random hex characters give each session its own company name, and LAST_INSERT_ID
        // supplies the new company's id.
        int empresa = Convert.ToInt32(await Sql("INSERT INTO Empresas (nome) VALUES (@p0); SELECT LAST_INSERT_ID();", "Clínica " + Guid.NewGuid().ToString("N")[..6]));
        await Sql("INSERT INTO Trafegos (idEmpresa, nome) VALUES (@p0, 'Instagram'), (@p0, 'Indicação');" +
                  "INSERT INTO Servicos (idEmpresa, descricao, tempo, preco) VALUES (@p0, 'Limpeza de pele', 60, 150.00), (@p0, 'Peeling químico', 45, 280.00);" +
                  "INSERT INTO Profissionais (idEmpresa, nomeCompleto, crx) VALUES (@p0, 'Ana Souza', 'CRM 1'), (@p0, 'Bruno Lima', 'CRO 2');", empresa);
        var s = new Sessao(this, empresa, $"u{Guid.NewGuid():N}@teste.example");
        var resp = await s.Cadastrar(s.Email, "Senha@123", "Senha@123", empresa);
        // A successful registration answers with a 302, because the page redirects home after
        // signing in.
        Assert.Equal(HttpStatusCode.Redirect, resp.StatusCode);
        // Registration always assigns User, so another role replaces it in the database and a new
        // session logs in again, because the first session's cookie still carries the old roles.
        if (papel != "User")
        {
            await Sql("DELETE FROM AspNetUserRoles WHERE UserId = (SELECT Id FROM AspNetUsers WHERE Email = @p0);" +
                      "INSERT INTO AspNetUserRoles (UserId, RoleId) SELECT u.Id, r.Id FROM AspNetUsers u, AspNetRoles r WHERE u.Email = @p0 AND r.Name = @p1;", s.Email, papel);
            s = new Sessao(this, empresa, s.Email);
            await s.Entrar("Senha@123");
        }
        // The lowest ids of the seeded rows are kept for tests that need a service, an origin or a
        // professional of this company.
        s.IdServico = Convert.ToInt32(await Sql("SELECT MIN(idServico) FROM Servicos WHERE idEmpresa = @p0", empresa));
        s.IdTrafego = Convert.ToInt32(await Sql("SELECT MIN(id) FROM Trafegos WHERE idEmpresa = @p0", empresa));
        s.IdProfissional = Convert.ToInt32(await Sql("SELECT MIN(idProfissional) FROM Profissionais WHERE idEmpresa = @p0", empresa));
        return s;
    }
}

/// <summary>Um navegador: guarda os cookies e envia os formulários com o token antiforgery.</summary>
public class Sessao
{
    public HttpClient Client { get; }
    public AppFixture App { get; }
    public int EmpresaId { get; }
    public string Email { get; }
    public int IdServico { get; set; }
    public int IdTrafego { get; set; }
    public int IdProfissional { get; set; }

    public Sessao(AppFixture app, int empresaId, string email)
    {
        App = app;
        EmpresaId = empresaId;
        Email = email;
        // Redirects are not followed, so tests can check status codes and Location headers, and
        // the factory client keeps cookies between requests.
        Client = app.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
    }

    public async Task<string> Html(string url)
    {
        var resp = await Client.GetAsync(url);
        // Any answer other than 200 fails the test, and HTML entities are decoded so assertions
        // can use accented text.
        Assert.Equal(HttpStatusCode.OK, resp.StatusCode);
        return WebUtility.HtmlDecode(await resp.Content.ReadAsStringAsync());
    }

    /// <summary>Abre a página do formulário (ou a inicial) para ter o token, e envia os campos.</summary>
    public async Task<HttpResponseMessage> Enviar(string url, Dictionary<string, string?> campos, string? pagina = null)
    {
        string html = await Html(pagina ?? "/");
        // The token is read from the page's first hidden antiforgery field, and the page is loaded
        // with the same client so its cookie matches the token.
        var token = Regex.Match(html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
        // Null values are dropped, which lets a caller leave a field out of the post.
        var dados = campos.Where(c => c.Value != null).ToDictionary(c => c.Key, c => c.Value!);
        dados["__RequestVerificationToken"] = token;
        return await Client.PostAsync(url, new FormUrlEncodedContent(dados));
    }

    /// <summary>
    /// Fills the Register form with fixed names and the chosen company id, and passing a different
    /// confirmation exercises the mismatch message.
    /// </summary>
    public Task<HttpResponseMessage> Cadastrar(string email, string senha, string confirmacao, int empresa) =>
        Enviar("/Identity/Account/Register", new()
        {
            ["Input.FirstName"] = "Maria",
            ["Input.LastName"] = "Silva",
            ["Input.Email"] = email,
            ["Input.EmpresaId"] = empresa.ToString(),
            ["Input.Password"] = senha,
            ["Input.ConfirmPassword"] = confirmacao,
        }, "/Identity/Account/Register");

    public async Task Entrar(string senha)
    {
        var resp = await Enviar("/Identity/Account/Login", new()
        {
            ["Input.Email"] = Email,
            ["Input.Password"] = senha,
            ["Input.RememberMe"] = "false",
        }, "/Identity/Account/Login");
        Assert.Equal(HttpStatusCode.Redirect, resp.StatusCode);
    }
}
