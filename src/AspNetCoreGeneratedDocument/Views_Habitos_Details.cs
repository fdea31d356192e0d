/*
 * Renders a read-only HTML summary of one Habito model as a definition list inside the shared
 * layout. ExecuteAsync reads the model's numeric flags in a fixed order. For each flag it writes
 * the member's display name followed by a fixed Portuguese answer, and adds detail fields only
 * when the answer is yes. Label and value text come from Html.DisplayNameFor and Html.DisplayFor,
 * so their wording and formatting depend on the Habito model's metadata and display templates
 * rather than on this page. The output ends with a back button and an edit link built from the
 * model's idCliente.
 */
using System.Threading.Tasks;
using zalvono.Models;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.Mvc.Razor.Internal;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace AspNetCoreGeneratedDocument
{
    /// <summary>
    /// Razor page typed to Habito, so Model is a Habito and every expression lambda below is
    /// checked against its members at build time; everything written here becomes the body that the
    /// layout set in ExecuteAsync wraps.
    /// </summary>
    internal sealed class Views_Habitos_Details : RazorPage<Habito>
    {
        /// <summary>
        /// Filled in by the view engine before ExecuteAsync runs, already bound to this page's
        /// ViewContext and model type, which is what lets DisplayNameFor and DisplayFor take typed
        /// lambdas.
        /// </summary>
        [RazorInject]
        public IHtmlHelper<Habito> Html { get; private set; }

        /// <summary>
        /// Writes the whole page into the response buffer in one synchronous pass. Model must be
        /// non-null, because the first flag test dereferences it without a check. Output order
        /// follows statement order, so moving a block moves its entry in the rendered list.
        /// </summary>
        public override Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            // ViewData is shared with the layout during the same request, so this Title entry is
            // visible to it when it renders.
            ViewData["Title"] = "Habitos";
            // Setting Layout makes this page's output the body of that layout instead of a
            // standalone document; clearing it would send the bare fragment.
            Layout = "~/Views/Shared/_Layout.cshtml";

            // Opens the outer div and the dl that the closing literal near the end of the method
            // closes; any entry added between them must keep that nesting balanced.
            WriteLiteral("\r\n<div>\r\n    <h1 class=\"titulo\"><b>Hábitos</b></h1>\r\n    <hr />\r\n    <dl class=\"row\">\r\n");

            // Each yes/no flag is tested as a number. The value 1 writes the label with Sim plus
            // any detail cells, and 0 writes a single full-width cell with Não. For example,
            // tratamentoEstetico = 1 gives a col-sm-5 cell with Sim and a col-sm-3 cell holding
            // the DisplayFor output of tratamentoEsteticoQual. Any value other than 0 or 1 matches
            // neither test and writes nothing for that flag.
            if (Model.tratamentoEstetico == 1)
            {
                WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
                // DisplayNameFor returns the member's display name from its metadata, falling back
                // to the member name, and Write HTML-encodes that string before it reaches the
                // page.
                Write(Html.DisplayNameFor(model => model.tratamentoEstetico));
                WriteLiteral("</b> &nbsp; Sim\r\n            </dd>\r\n            <dd class=\"col-sm-3\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.tratamentoEsteticoQual));
                WriteLiteral("</b> &nbsp; ");
                // DisplayFor renders through the display template for the member's type, so a null
                // value produces empty content rather than an exception.
                Write(Html.DisplayFor(model => model.tratamentoEsteticoQual));
                WriteLiteral("\r\n            </dd>\r\n");
            }
            // The negative branch uses col-sm-12 so the lone Não cell fills its grid row, since no
            // detail cells follow it.
            if (Model.tratamentoEstetico == 0)
            {
                WriteLiteral("            <dd class=\"col-sm-12\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.tratamentoEstetico));
                WriteLiteral("</b> &nbsp;Não\r\n            </dd>\r\n");
            }
            WriteLiteral("\r\n");

            // Same 1/0 pattern; when the answer is 1, ingestaoBebAlcoolFrequencia is shown next to
            // the label.
            if (Model.ingestaoBebAlcool == 1)
            {
                WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.ingestaoBebAlcool));
                WriteLiteral("</b>&nbsp; Sim\r\n            </dd>\r\n            <dd class=\"col-sm-3\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.ingestaoBebAlcoolFrequencia));
                WriteLiteral("</b> &nbsp; ");
                Write(Html.DisplayFor(model => model.ingestaoBebAlcoolFrequencia));
                WriteLiteral("\r\n            </dd>\r\n");
            }
            if (Model.ingestaoBebAlcool == 0)
            {
                WriteLiteral("            <dd class=\"col-sm-12\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.ingestaoBebAlcool));
                WriteLiteral("</b>&nbsp; Não\r\n            </dd>\r\n");
            }

            // When tabagismo is 1, three cells fill the row (widths 5, 3 and 4): the Sim label,
            // tabagismoTempo and qtdCigarrosDia. When it is 0, only the full-width Não cell is
            // written.
            if (Model.tabagismo == 1)
            {
                WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.tabagismo));
                WriteLiteral("</b> &nbsp; Sim\r\n            </dd>\r\n            <dd class=\"col-sm-3\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.tabagismoTempo));
                WriteLiteral("</b> &nbsp;");
                Write(Html.DisplayFor(model => model.tabagismoTempo));
                WriteLiteral("\r\n            </dd>\r\n            <dd class=\"col-sm-4\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.qtdCigarrosDia));
                WriteLiteral("</b> &nbsp;");
                Write(Html.DisplayFor(model => model.qtdCigarrosDia));
                WriteLiteral("\r\n            </dd>\r\n");
            }
            if (Model.tabagismo == 0)
            {
                WriteLiteral("            <dd class=\"col-sm-12\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.tabagismo));
                WriteLiteral("</b> &nbsp; Não\r\n            </dd>\r\n");
            }

            // Water intake has no guarding flag, so this cell is always written, whatever the
            // other values are.
            WriteLiteral("\r\n        <dd class=\"col-sm-5\">\r\n            <b>");
            Write(Html.DisplayNameFor(model => model.ingestaoAguaCoposDia));
            WriteLiteral("</b> &nbsp;");
            Write(Html.DisplayFor(model => model.ingestaoAguaCoposDia));
            WriteLiteral("\r\n        </dd>\r\n");

            // alimentacao is a three-level scale mapped by exact value: 0 shows Boa, 1 shows
            // Regular and 2 shows Péssima. Any other number leaves the entry out entirely.
            if (Model.alimentacao == 0)
            {
                WriteLiteral("            <dd class=\"col-sm-7\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.alimentacao));
                WriteLiteral("</b>&nbsp; Boa\r\n            </dd>\r\n");
            }
            if (Model.alimentacao == 1)
            {
                WriteLiteral("            <dd class=\"col-sm-7\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.alimentacao));
                WriteLiteral("</b>&nbsp; Regular\r\n            </dd>\r\n");
            }
            if (Model.alimentacao == 2)
            {
                WriteLiteral("            <dd class=\"col-sm-7\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.alimentacao));
                WriteLiteral("</b>&nbsp; Péssima\r\n            </dd>\r\n");
            }

            // When atividadeFisica is 1, the kind of activity and its frequency appear as two
            // extra cells; when it is 0, a single Não cell is written.
            if (Model.atividadeFisica == 1)
            {
                WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.atividadeFisica));
                WriteLiteral("</b>&nbsp; Sim\r\n            </dd>\r\n            <dd class=\"col-sm-3\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.atividadeFisicaQual));
                WriteLiteral("</b>&nbsp;");
                Write(Html.DisplayFor(model => model.atividadeFisicaQual));
                WriteLiteral("\r\n            </dd>\r\n            <dd class=\"col-sm-4\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.atividadeFisicaFrequencia));
                WriteLiteral("</b>&nbsp;");
                Write(Html.DisplayFor(model => model.atividadeFisicaFrequencia));
                WriteLiteral("\r\n            </dd>\r\n");
            }
            if (Model.atividadeFisica == 0)
            {
                WriteLiteral("            <dd class=\"col-sm-12\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.atividadeFisica));
                WriteLiteral("</b>&nbsp; Não\r\n            </dd>\r\n");
            }

            // Both answers use a full-width cell because this flag has no detail field to show.
            if (Model.usaLentesContato == 1)
            {
                WriteLiteral("            <dd class=\"col-sm-12\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.usaLentesContato));
                WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n");
            }
            if (Model.usaLentesContato == 0)
            {
                WriteLiteral("            <dd class=\"col-sm-12\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.usaLentesContato));
                WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n");
            }

            // Sun exposure and sunscreen are tested together, and the four blocks cover the four
            // 0/1 combinations. The brand and FPS cells depend only on filtroSolar being 1, so
            // they appear in this block and in the exposicaoSol = 0 block below. For example,
            // exposicaoSol = 1 with filtroSolar = 0 writes just two cells, Sim and Não. If either
            // value is outside 0/1, none of the four blocks match and no sun entry is written.
            if (Model.exposicaoSol == 1 && Model.filtroSolar == 1)
            {
                WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.exposicaoSol));
                WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n            <dd class=\"col-sm-3\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.filtroSolar));
                WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n            <dd class=\"col-sm-2\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.filtroSolarMarca));
                WriteLiteral("</b> &nbsp; ");
                Write(Html.DisplayFor(model => model.filtroSolarMarca));
                WriteLiteral("\r\n            </dd>\r\n            <dd class=\"col-sm-2\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.filtroSolarFPS));
                WriteLiteral("</b> &nbsp; ");
                Write(Html.DisplayFor(model => model.filtroSolarFPS));
                WriteLiteral("\r\n            </dd>\r\n");
            }
            // Sunscreen is answered no, so the brand and FPS cells are left out.
            if (Model.exposicaoSol == 1 && Model.filtroSolar == 0)
            {
                WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.exposicaoSol));
                WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n            <dd class=\"col-sm-3\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.filtroSolar));
                WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n");
            }
            // Sunscreen is used without sun exposure, so brand and FPS are still shown next to the
            // two answers.
            if (Model.exposicaoSol == 0 && Model.filtroSolar == 1)
            {
                WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.exposicaoSol));
                WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n            <dd class=\"col-sm-3\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.filtroSolar));
                WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n            <dd class=\"col-sm-2\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.filtroSolarMarca));
                WriteLiteral("</b> &nbsp; ");
                Write(Html.DisplayFor(model => model.filtroSolarMarca));
                WriteLiteral("\r\n            </dd>\r\n            <dd class=\"col-sm-2\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.filtroSolarFPS));
                WriteLiteral("</b> &nbsp; ");
                Write(Html.DisplayFor(model => model.filtroSolarFPS));
                WriteLiteral("\r\n            </dd>\r\n");
            }
            // Both answers are no: only the two label cells are written, each followed by Não.
            if (Model.exposicaoSol == 0 && Model.filtroSolar == 0)
            {
                WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.exposicaoSol));
                WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n            <dd class=\"col-sm-3\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.filtroSolar));
                WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n");
            }

            // When utilizacaoCosmeticos is 1, the label cell (width 5) and the
            // utilizacaoCosmeticosQUal cell (width 7) share one row.
            if (Model.utilizacaoCosmeticos == 1)
            {
                WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.utilizacaoCosmeticos));
                WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n            <dd class=\"col-sm-7\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.utilizacaoCosmeticosQUal));
                WriteLiteral("</b>&nbsp;");
                Write(Html.DisplayFor(model => model.utilizacaoCosmeticosQUal));
                WriteLiteral("\r\n            </dd>\r\n");
            }
            if (Model.utilizacaoCosmeticos == 0)
            {
                WriteLiteral("            <dd class=\"col-sm-12\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.utilizacaoCosmeticos));
                WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n");
            }

            // Same 0/1/2 to Boa/Regular/Péssima mapping as alimentacao, but in a col-sm-5 cell so
            // the hours cell written next can sit beside it.
            if (Model.qualidadeSono == 0)
            {
                WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.qualidadeSono));
                WriteLiteral("</b>&nbsp;Boa\r\n            </dd>\r\n");
            }
            if (Model.qualidadeSono == 1)
            {
                WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.qualidadeSono));
                WriteLiteral("</b>&nbsp;Regular\r\n            </dd>\r\n");
            }
            if (Model.qualidadeSono == 2)
            {
                WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.qualidadeSono));
                WriteLiteral("</b>&nbsp;Péssima\r\n            </dd>\r\n");
            }

            // Hours of sleep per night are written whatever qualidadeSono holds, including when
            // that value matched none of the three cases above.
            WriteLiteral("        <dd class=\"col-sm-3\">\r\n            <b>");
            Write(Html.DisplayNameFor(model => model.qualidadeSonoHorasNoite));
            WriteLiteral("</b>&nbsp; ");
            Write(Html.DisplayFor(model => model.qualidadeSonoHorasNoite));
            WriteLiteral("\r\n        </dd>\r\n");

            // Three-level scale in which 0 shows Boa, 1 shows Regular and 2 shows a fixed
            // constipation description; other values write nothing.
            if (Model.funcionamentoIntestinal == 0)
            {
                WriteLiteral("            <dd class=\"col-sm-12\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.funcionamentoIntestinal));
                WriteLiteral("</b>&nbsp;Boa\r\n            </dd>\r\n");
            }
            if (Model.funcionamentoIntestinal == 1)
            {
                WriteLiteral("            <dd class=\"col-sm-12\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.funcionamentoIntestinal));
                WriteLiteral("</b>&nbsp;Regular\r\n            </dd>\r\n");
            }
            if (Model.funcionamentoIntestinal == 2)
            {
                WriteLiteral("            <dd class=\"col-sm-12\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.funcionamentoIntestinal));
                WriteLiteral("</b>&nbsp;Constipação Intestinal (Intestino Preso)\r\n            </dd>\r\n");
            }

            // When usaAnticoncepcional is 1, the answer and usaAnticoncepcionalQual split the row
            // in two halves of width 6.
            if (Model.usaAnticoncepcional == 1)
            {
                WriteLiteral("            <dd class=\"col-sm-6\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.usaAnticoncepcional));
                WriteLiteral("</b>&nbsp; Sim\r\n            </dd>\r\n            <dd class=\"col-sm-6\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.usaAnticoncepcionalQual));
                WriteLiteral("</b>&nbsp; ");
                Write(Html.DisplayFor(model => model.usaAnticoncepcionalQual));
                WriteLiteral("\r\n            </dd>\r\n");
            }
            if (Model.usaAnticoncepcional == 0)
            {
                WriteLiteral("            <dd class=\"col-sm-12\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.usaAnticoncepcional));
                WriteLiteral("</b>&nbsp; Não\r\n            </dd>\r\n");
            }
            WriteLiteral("\r\n");

            // gestante, usaDIU and amamentando each write one cell in either branch, with widths
            // 5, 3 and 4, so together they fill a single 12-column row whenever all three hold 0
            // or 1.
            if (Model.gestante == 1)
            {
                WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.gestante));
                WriteLiteral("</b>&nbsp; Sim\r\n            </dd>\r\n");
            }
            if (Model.gestante == 0)
            {
                WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.gestante));
                WriteLiteral("</b>&nbsp; Não\r\n            </dd>\r\n");
            }
            if (Model.usaDIU == 1)
            {
                WriteLiteral("            <dd class=\"col-sm-3\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.usaDIU));
                WriteLiteral("</b>&nbsp; Sim\r\n            </dd>\r\n");
            }
            if (Model.usaDIU == 0)
            {
                WriteLiteral("            <dd class=\"col-sm-3\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.usaDIU));
                WriteLiteral("</b>&nbsp; Não\r\n            </dd>\r\n");
            }
            if (Model.amamentando == 1)
            {
                WriteLiteral("            <dd class=\"col-sm-4\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.amamentando));
                WriteLiteral("</b>&nbsp; Sim\r\n            </dd>\r\n");
            }
            if (Model.amamentando == 0)
            {
                WriteLiteral("            <dd class=\"col-sm-4\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.amamentando));
                WriteLiteral("</b>&nbsp; Não\r\n            </dd>\r\n");
            }
            // When temFilhos is 1, the answer is followed by cells for the number of children and
            // their ages; when it is 0, a full-width Não cell is written.
            if (Model.temFilhos == 1)
            {
                WriteLiteral("            <dt class=\"col-sm-5\">\r\n               <b>");
                Write(Html.DisplayNameFor(model => model.temFilhos));
                WriteLiteral("</b>&nbsp; Sim\r\n            </dt>\r\n            <dd class=\"col-sm-3\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.temFilhosQuantos));
                WriteLiteral("</b>&nbsp; ");
                Write(Html.DisplayFor(model => model.temFilhosQuantos));
                WriteLiteral("\r\n            </dd>\r\n            <dd class=\"col-sm-4\">\r\n                <b>");
                Write(Html.DisplayNameFor(model => model.temFilhosIdade));
                WriteLiteral("</b>&nbsp;");
                Write(Html.DisplayFor(model => model.temFilhosIdade));
                WriteLiteral("\r\n            </dd>\r\n");
            }
            if (Model.temFilhos == 0)
            {
                WriteLiteral("            <dd class=\"col-sm-12\">\r\n                 <b>");
                Write(Html.DisplayNameFor(model => model.temFilhos));
                WriteLiteral("</b>&nbsp; Não\r\n            </dd>\r\n");
            }

            // Closes the dl and outer div opened earlier and starts the action bar. The Voltar
            // anchor has no href and relies on a goBack script function in the browser to
            // navigate.
            WriteLiteral("\r\n\r\n    </dl>\r\n</div>\r\n<div>\r\n    <a class=\"btn btn-info\" style=\"margin-right:2rem\" onclick=\"goBack()\"><i class=\"fas fa-caret-left fa-fw\"></i>Voltar</a>\r\n    ");
            // ActionLink builds an anchor to the Edit action of the controller handling this
            // request, passing idCliente as a route value. Depending on the routes, it becomes a
            // path segment or a query string such as idCliente=7. The link text is encoded, and
            // the anonymous object supplies the anchor's class attribute.
            Write(Html.ActionLink("Editar", "Edit", new { idCliente = Model.idCliente }, new { @class = "btn btn-info" }));
            WriteLiteral("\r\n</div>\r\n");

            // Nothing is awaited, so the method returns an already-completed task once all content
            // is in the buffer.
            return Task.CompletedTask;
        }
    }
}
