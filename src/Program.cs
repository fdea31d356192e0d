/*
 * Startup for the web app. It registers the MySQL-backed context, Identity with roles, controllers
 * and Razor Pages, sets pt-BR as the default culture, then builds the middleware pipeline and maps
 * the routes. The test fixture starts it through the public partial Program class and replaces the
 * connection string in configuration.
 */
using System.Globalization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.UI.Services;
using Microsoft.AspNetCore.Razor.Hosting;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Hosting;
using zalvono.Areas.Identity.Data;
using zalvono.Services;

[assembly: RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Historico_Clinico_Details), "mvc.1.0.view", "/Views/Historico_Clinico/Details.cshtml")]
[assembly: RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Habitos_Details), "mvc.1.0.view", "/Views/Habitos/Details.cshtml")]

var builder = WebApplication.CreateBuilder(args);

var connectionString = builder.Configuration.GetConnectionString("ApplicationDbContextConnection")
    ?? throw new InvalidOperationException("Connection string 'ApplicationDbContextConnection' not found.");
// ServerVersion must be present in configuration, because Parse reads it as the database server
// version string that the provider uses.
builder.Services.AddDbContext<ApplicationDbContext>(options =>
    options.UseMySql(connectionString, ServerVersion.Parse(builder.Configuration["ServerVersion"])));

builder.Services.AddDefaultIdentity<ApplicationUser>()
    .AddRoles<IdentityRole>()
    .AddEntityFrameworkStores<ApplicationDbContext>();
builder.Services.AddTransient<IEmailSender, EmailSender>();

builder.Services.AddAuthorization(options =>
    options.AddPolicy("AccessIndex", policy => policy.RequireAuthenticatedUser()));

builder.Services.AddControllersWithViews();
builder.Services.AddRazorPages();

// As datas são formatadas e lidas como dd/MM/yyyy
var cultura = new CultureInfo("pt-BR");
// Setting the default cultures makes request threads parse and format numbers and dates as pt-BR,
// so a decimal is written as 150,00.
CultureInfo.DefaultThreadCurrentCulture = cultura;
CultureInfo.DefaultThreadCurrentUICulture = cultura;

var app = builder.Build();

if (!app.Environment.IsDevelopment())
{
    app.UseExceptionHandler("/Home/Error");
}

app.UseStaticFiles();
app.UseRouting();
// Authentication must run before authorization so that the policies see the signed-in user.
app.UseAuthentication();
app.UseAuthorization();

app.MapControllerRoute(
    name: "default",
    pattern: "{controller=Home}/{action=Index}/{id?}");
app.MapRazorPages();

app.Run();

public partial class Program { }
