/*
 * Serves the signed-in dashboard pages, combining one weather lookup made over HTTP with
 * per-company totals read from database views. Every query is scoped to the EmpresaId of the user
 * whose Email equals the signed-in name. Index2 builds a Home model from these numbers plus the
 * weather fields. GetFaturamento answers a POST with two parallel lists for a chart.
 */
using zalvono.Areas.Identity.Data;
using zalvono.Models;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Newtonsoft.Json;
using System.Diagnostics;
using System.Net;


namespace zalvono.Controllers
{
    /// <summary>
    /// The policy covers every action here except those marked AllowAnonymous, which are Privacy
    /// and Home.
    /// </summary>
    [Authorize(Policy = "AccessIndex")]
    public class HomeController : Controller
    {
        private readonly ILogger<HomeController> _logger;
        private readonly ApplicationDbContext _context;
        private readonly IConfiguration _configuration;
        public HomeController(ILogger<HomeController> logger, ApplicationDbContext context, IConfiguration configuration )
        {
            _configuration = configuration;
            _logger = logger;
            _context = context;
        }
        public IActionResult Index()
        {
            return View();
        }
        public IActionResult Index3()
        {
            return View();
        }
        public IActionResult Index2()
        {
            using WebClient client = new WebClient();
            // Base URL and app id come from the "Clima" configuration section; a missing key
            // interpolates as empty text.
            string url = $"{_configuration["Clima:BaseUrl"]}/data/2.5/weather?id=3457001&lang=pt_br&appid={_configuration["Clima:AppId"]}&units=metric";
            // The download blocks the request until the response arrives, and an HTTP failure
            // surfaces as an exception from this action.
            string json = client.DownloadString(url);
            WeatherInfo.root data = JsonConvert.DeserializeObject<WeatherInfo.root>(json);

            string userEmail = User.Identity.Name;
            ApplicationUser usuario = _context.Users.Where(x => x.Email == userEmail).FirstOrDefault();
            // Month and year are compared separately, so a row from the same month of an earlier
            // year is left out.
            DateTime mesagora = DateTime.Now;

            var Dashboard = new Home();
            Dashboard.faturamento_mes = _context.vw_faturamento.AsNoTracking().Where(x => x.idEmpresa == usuario.EmpresaId && x.DATA.Month == mesagora.Month && x.DATA.Year == mesagora.Year).Sum(x => x.preco);
            Dashboard.volume_comparecimento = _context.vw_comparecimento.AsNoTracking().Where(x => x.idEmpresa == usuario.EmpresaId && x.DATA.Month == mesagora.Month && x.DATA.Year == mesagora.Year).Count();
            Dashboard.volume_agendamento = _context.vw_agendamentos_volume.AsNoTracking().Where(x => x.idEmpresa == usuario.EmpresaId && x.DATA.Month == mesagora.Month && x.DATA.Year == mesagora.Year).Count();
            // Unlike the three queries above, follow-ups are summed over all dates, not just the
            // current month.
            Dashboard.volume_followups = _context.vw_followup_volume.AsNoTracking().Where(x => x.idEmpresa == usuario.EmpresaId ).Sum(x => x.qtd);
            //DADOS API
            Dashboard.temperatura = data.main.temp;// Temperatura atual
            Dashboard.temp_max = data.main.temp_max;//Temperatura máxima
            Dashboard.temp_min = data.main.temp_min;//Temperatura minima
            // Only the first weather entry's icon code is used to build the image address.
            Dashboard.icone = "https://openweathermap.org/img/w/" + data.weather[0].icon + ".png";
            return View(Dashboard);
        }
        [HttpPost]
        public List<object> GetFaturamento()
        {
            // The result serializes as a two-element array, months then prices, whose inner
            // entries line up by index.
            List<object> dataVM = new List<object>();
            string userEmail = User.Identity.Name;
            ApplicationUser usuario = _context.Users.Where(x => x.Email == userEmail).FirstOrDefault();
            // If no user matches, empresaId is null and the filters compare idEmpresa against
            // null.
            var empresaId = usuario?.EmpresaId;
            // Both queries share the same filter and DATA ordering, so index i of the months
            // matches index i of the prices; rows in March and April give ["3","4"] alongside
            // their two prices. The year is dropped, so the same month in two years appears twice.
            List<string> data = _context.vw_faturamento.Where(x => x.idEmpresa == empresaId).OrderBy(x => x.DATA).Select(x => x.DATA.Month.ToString()).ToList();
            dataVM.Add(data);
            List<decimal> precos = _context.vw_faturamento.Where(x => x.idEmpresa == empresaId).OrderBy(x => x.DATA).Select(x => x.preco).ToList();
            dataVM.Add(precos);
            return dataVM;
        }
        [AllowAnonymous]
        public IActionResult Privacy()
        {
            return View();
        }
        [AllowAnonymous]
        public IActionResult Home()
        {
            return View();
        }


        [ResponseCache(Duration = 0, Location = ResponseCacheLocation.None, NoStore = true)]
        public IActionResult Error()
        {
            // Prefers the current Activity id and falls back to the request's trace identifier.
            return View(new ErrorViewModel { RequestId = Activity.Current?.Id ?? HttpContext.TraceIdentifier });
        }
    }
}
