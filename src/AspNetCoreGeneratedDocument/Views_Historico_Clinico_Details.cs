/*
 * Renders the details page for one Historico_Clinico record as HTML. ExecuteAsync sets the page
 * title and the shared layout, then writes a definition list in a fixed order. Each yes/no health
 * field is stored as an integer and shown as its display name followed by "Sim" for 1 or "Não" for
 * 0; some "Sim" answers also show their free-text detail field. After the list it writes a back
 * button and an "Editar" link, built by an AnchorTagHelper that points at the Edit action with the
 * record's idCliente as a route value. The tag helper fields, the lazily built scope manager and
 * the injected Html helper are all used only inside ExecuteAsync. ExecuteAsync needs a non-null
 * Model because every condition reads Model directly.
 */
#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line (2,1)-(4,1) "Views/Historico_Clinico/Details.cshtml"
using zalvono.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line (7,1)-(8,2) "Views/_ViewImports.cshtml"
using zalvono;

#line default
#line hidden
#nullable disable
#nullable restore
#line (8,1)-(9,2) "Views/_ViewImports.cshtml"
using zalvono.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line (9,1)-(11,2) "Views/_ViewImports.cshtml"
using System;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// Each of these attributes pairs a source view path with a SHA256 checksum of that file's
    /// content. The second attribute covers the imports file that supplies the zalvono and
    /// zalvono.Models namespaces above.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA256", @"1b57d7b138c7ebe0db2cb27f63d59d479160d7b4d815c49456d9d850ba16d8c9", @"/Views/Historico_Clinico/Details.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA256", @"af614bb30a76b6f24a2f32a89dc58fc659290c382a2f1cff4fbfd15744c6552d", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Historico_Clinico/Details.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Historico_Clinico_Details : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<zalvono.Models.Historico_Clinico>
    {
        /// <summary>
        /// This attribute is static and shared by every render. It is emitted unchanged as
        /// class="btn btn-info" on the Edit link. Wrapping the value in HtmlString marks it as
        /// already-encoded markup.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("btn btn-info"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// This attribute carries the asp-action value "Edit". ExecuteAsync reads its Value into
        /// AnchorTagHelper.Action and also records it on the execution context, so the element's
        /// attribute list stays complete.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("asp-action", "Edit", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the context of the tag helper element being processed. The scope manager's Begin
        /// replaces it and End restores the previous one. Between those two calls, all attribute
        /// and content work targets this context.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Executes every tag helper added to a context and fills in that context's Output.
        /// ExecuteAsync calls it once, for the Edit link.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Receives the rendered text of a bound attribute value. That text is captured between
        /// BeginWriteTagHelperAttribute and EndWriteTagHelperAttribute and then copied into the tag
        /// helper's route values.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Backing field for the scope manager. It stays null until the first tag helper element on
        /// the page needs it.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Hands out the scope manager and builds it on first use. The manager is wired to the
        /// page's StartTagHelperWritingScope and EndTagHelperWritingScope, so a tag helper's child
        /// content is written into a buffer rather than straight into the page output.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // A page that never reaches a tag helper element never allocates the manager.
                // Every later access returns the same instance, so Begin and End calls pair up on
                // one stack.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Holds the AnchorTagHelper for the Edit link. ExecuteAsync assigns it just before
        /// configuring the link and leaves it unset until then.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page in document order. Literal markup, conditional blocks and helper
        /// output are interleaved, so moving a block moves its cells in the rendered list and in
        /// the grid layout.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
WriteLiteral("\r\n");
#nullable restore
#line (5,4)-(5,24) "Views/Historico_Clinico/Details.cshtml"
  
    // Sets the title that the layout can read from ViewData. It must be set before the layout
    // renders, because the layout runs after this body.
    ViewData["Title"] = "Details";
    // Names the shared layout that wraps this body. Without it, only the fragment below would be
    // sent.
    Layout = "~/Views/Shared/_Layout.cshtml";

#line default
#line hidden
#nullable disable
// Opens the container, the heading and a definition list with the "row" class. Each dd below uses
// a col-sm-N class, so cells in the list share a 12-column grid row and wrap once their widths
// pass 12.
WriteLiteral(@"
<div>
    <h1 class=""titulo""><b>Histórico Clínico</b></h1>
    <hr />
    <dl class=""row"">
");
#nullable restore
#line (13,9)-(19,9) "Views/Historico_Clinico/Details.cshtml"
            // The treatment flag is compared with 1 and with 0 separately. A "Sim" (1) writes two
            // cells, 5 + 3 = 8 columns wide. A "Não" (0) writes one col-sm-12 cell. Any other
            // value matches neither test, and the field is left off the page entirely.
            if (Model.tratamentoMedico == 1)
            {

#line default
#line hidden
#nullable disable
// Opens the first cell of the "Sim" case and a bold label. The label is closed after the display
// name is written.
WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
#nullable restore
#line (16,21)-(16,49) "Views/Historico_Clinico/Details.cshtml"
// DisplayNameFor writes the property's display name taken from model metadata, not its value. The
// yes or no answer comes from the literal that follows.
Write(Html.DisplayNameFor(model => model.tratamentoMedico));

#line default
#line hidden
#nullable disable
// Writes the "Sim" answer after a non-breaking space, closes the cell, and opens the detail cell
// that shows which treatment.
WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n            <dd class=\"col-sm-3\">\r\n                <b>");
#nullable restore
#line (19,21)-(19,53) "Views/Historico_Clinico/Details.cshtml"
// Writes the display name of the detail field as that cell's label.
Write(Html.DisplayNameFor(model => model.tratamentoMedicoQuais));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;");
#nullable restore
#line (19,74)-(19,108) "Views/Historico_Clinico/Details.cshtml"
// DisplayFor writes the detail value through its display template, with HTML encoding. A null
// value produces no text after the label.
Write(Html.DisplayFor(model => model.tratamentoMedicoQuais));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n            </dd>\r\n");
#nullable restore
#line (21,9)-(27,9) "Views/Historico_Clinico/Details.cshtml"
            }
            // The "Não" branch has no detail cell, so the single cell takes the full row width of
            // 12 columns.
            if (Model.tratamentoMedico == 0)
            {

#line default
#line hidden
#nullable disable
// Opens the single full-width cell used for a "Não" answer.
WriteLiteral("            <dd class=\"col-sm-12\">\r\n                <b>");
#nullable restore
#line (24,21)-(24,49) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.tratamentoMedico));

#line default
#line hidden
#nullable disable
// Writes "Não" and closes the cell. The detail field is not shown at all in this case, even if it
// holds text.
WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n");
#nullable restore
#line (27,9)-(27,28) "Views/Historico_Clinico/Details.cshtml"
            }

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n");
#nullable restore
#line (29,9)-(35,9) "Views/Historico_Clinico/Details.cshtml"
            // Medication uses the same scheme as treatment: 1 gives a 5-column answer cell plus a
            // 3-column detail cell, 0 gives one 12-column cell, and any other value shows nothing.
            if (Model.usaMedicamento == 1)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
#nullable restore
#line (32,21)-(32,48) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.usaMedicamento));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n            <dd class=\"col-sm-3\">\r\n                <b>");
#nullable restore
#line (35,21)-(35,52) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.usaMedicamentoQuais));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;");
#nullable restore
#line (35,72)-(35,106) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayFor(model => model.usaMedicamentoQuais));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n            </dd>\r\n");
#nullable restore
#line (37,9)-(43,9) "Views/Historico_Clinico/Details.cshtml"
            }
            // Only the exact value 0 reaches this "Não" branch. For example, a value of 2 writes
            // neither the "Sim" nor the "Não" block.
            if (Model.usaMedicamento == 0)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-12\">\r\n                <b>");
#nullable restore
#line (40,21)-(40,48) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.usaMedicamento));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n");
#nullable restore
#line (43,9)-(43,28) "Views/Historico_Clinico/Details.cshtml"
            }
            // The allergy flag follows the same 1/0 pattern. For 1, it adds the possuiAlergiaQual
            // detail in a 3-column cell next to the 5-column answer.
            if (Model.possuiAlergia == 1)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
#nullable restore
#line (45,21)-(45,49) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiAlergia));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n            <dd class=\"col-sm-3\">\r\n                <b>");
#nullable restore
#line (48,21)-(48,55) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiAlergiaQual));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;");
#nullable restore
#line (48,76)-(48,107) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayFor(model => model.possuiAlergiaQual));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n            </dd>\r\n");
#nullable restore
#line (50,9)-(56,9) "Views/Historico_Clinico/Details.cshtml"
            }
            // An allergy answer of 0 produces a single full-width "Não" cell with no detail.
            if (Model.possuiAlergia == 0)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-12\">\r\n                <b>");
#nullable restore
#line (53,21)-(53,49) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiAlergia));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n");
#nullable restore
#line (56,9)-(56,28) "Views/Historico_Clinico/Details.cshtml"
            }

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n");
#nullable restore
#line (58,9)-(64,9) "Views/Historico_Clinico/Details.cshtml"
            // The disease flag pairs a 5-column answer with a 7-column detail cell when it is 1. 5
            // + 7 = 12, so that row is filled exactly.
            if (Model.possuiDoenca == 1)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
#nullable restore
#line (61,21)-(61,48) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiDoenca));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n            <dd class=\"col-sm-7\">\r\n                <b>");
#nullable restore
#line (64,21)-(64,52) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiDoencaQual));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;");
#nullable restore
#line (64,73)-(64,104) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayFor(model => model.possuiDoencaQual));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n            </dd>\r\n");
#nullable restore
#line (66,9)-(72,9) "Views/Historico_Clinico/Details.cshtml"
            }
            // A disease answer of 0 writes one full-width "Não" cell, matching the other
            // single-answer fields.
            if (Model.possuiDoenca == 0)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-12\">\r\n                <b>");
#nullable restore
#line (69,21)-(69,48) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiDoenca));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n");
#nullable restore
#line (72,9)-(72,28) "Views/Historico_Clinico/Details.cshtml"
            }

#line default
#line hidden
#nullable disable
// Writes a fixed full-width caption before the group of specific conditions. It is always
// rendered, whatever the answers below.
WriteLiteral(@"        <dd class=""col-sm-12"">
            <br />
            <b>Paciente possui algum problema de:</b>
        </dd>

");
#nullable restore
#line (78,9)-(101,9) "Views/Historico_Clinico/Details.cshtml"
            // Diabetes and epilepsy are rendered together as four explicit combinations so that
            // each combination fills one 12-column row. Both 1 gives 5 + 3 (diabetes type) + 4 =
            // 12. Diabetes 1 with epilepsy 0 also gives 12. Diabetes 0 gives 8 + 4 = 12. If either
            // field holds anything other than 0 or 1, no branch matches and both are omitted.
            if (Model.possuiDiabetes == 1 && Model.possuiEpilepsia == 1)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
#nullable restore
#line (81,21)-(81,51) "Views/Historico_Clinico/Details.cshtml"
// Writes the diabetes label in the "both yes" case. It is followed by "Sim", then the diabetes
// type cell.
Write(Html.DisplayNameFor(model => model.possuiDiabetes));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n            <dd class=\"col-sm-3\">\r\n                <b>");
#nullable restore
#line (84,21)-(84,55) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiDiabetesTipo));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;");
#nullable restore
#line (84,76)-(84,110) "Views/Historico_Clinico/Details.cshtml"
// The diabetes type is shown only when diabetes is 1. In that case DisplayFor writes its value
// next to the type label.
Write(Html.DisplayFor(model => model.possuiDiabetesTipo));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n            </dd>\r\n            <dd class=\"col-sm-4\">\r\n                <b>");
#nullable restore
#line (87,21)-(87,52) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiEpilepsia));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n");
#nullable restore
#line (90,9)-(101,9) "Views/Historico_Clinico/Details.cshtml"
            }
            // Diabetes yes with epilepsy no uses the same three cells as the case above, but
            // writes "Não" in the 4-column epilepsy cell.
            if (Model.possuiDiabetes == 1 && Model.possuiEpilepsia == 0)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
#nullable restore
#line (93,21)-(93,51) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiDiabetes));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n            <dd class=\"col-sm-3\">\r\n                <b>");
#nullable restore
#line (96,21)-(96,55) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiDiabetesTipo));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;");
#nullable restore
#line (96,76)-(96,110) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayFor(model => model.possuiDiabetesTipo));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n            </dd>\r\n            <dd class=\"col-sm-4\">\r\n                <b>");
#nullable restore
#line (99,21)-(99,52) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiEpilepsia));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n");
#nullable restore
#line (102,9)-(113,9) "Views/Historico_Clinico/Details.cshtml"
            }
            // Diabetes no widens the diabetes cell to 8 columns in place of the 5 + 3
            // answer-and-type pair, so the epilepsy cell still lands at columns 9 to 12.
            if (Model.possuiDiabetes == 0 && Model.possuiEpilepsia == 1)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-8\">\r\n                <b>");
#nullable restore
#line (105,21)-(105,51) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiDiabetes));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n            <dd class=\"col-sm-4\">\r\n                <b>");
#nullable restore
#line (108,21)-(108,52) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiEpilepsia));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n");
#nullable restore
#line (110,9)-(121,9) "Views/Historico_Clinico/Details.cshtml"
            }
            // Both answers "Não" uses the same 8 + 4 layout with "Não" in both cells. The diabetes
            // type is not shown.
            if (Model.possuiDiabetes == 0 && Model.possuiEpilepsia == 0)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-8\">\r\n                <b>");
#nullable restore
#line (113,21)-(113,51) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiDiabetes));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n            <dd class=\"col-sm-4\">\r\n                <b>");
#nullable restore
#line (116,21)-(116,52) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiEpilepsia));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n");
#nullable restore
#line (118,9)-(118,28) "Views/Historico_Clinico/Details.cshtml"
            }

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n");
#nullable restore
#line (120,9)-(126,9) "Views/Historico_Clinico/Details.cshtml"
            // From here, each disturbance flag writes one cell whose width does not depend on the
            // answer, so a change from "Sim" to "Não" does not move the cells. Gastro 5 + renal 7
            // = 12. Hormonal 5 + circulatory 3 + stress 4 = 12.
            if (Model.possuiDisturbioGastro == 1)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
#nullable restore
#line (123,21)-(123,57) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiDisturbioGastro));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n");
#nullable restore
#line (125,9)-(131,9) "Views/Historico_Clinico/Details.cshtml"
            }
            // The "Não" cell keeps the same col-sm-5 width as the "Sim" cell, so the renal cell
            // after it stays in the same row.
            if (Model.possuiDisturbioGastro == 0)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
#nullable restore
#line (128,21)-(128,57) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiDisturbioGastro));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n");
#nullable restore
#line (131,9)-(131,28) "Views/Historico_Clinico/Details.cshtml"
            }
            // The renal cell is 7 columns wide for either answer and completes the row that the
            // gastro cell starts.
            if (Model.possuiDisturbioRenal == 1)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-7\">\r\n                <b>");
#nullable restore
#line (133,21)-(133,56) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiDisturbioRenal));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n");
#nullable restore
#line (135,9)-(141,9) "Views/Historico_Clinico/Details.cshtml"
            }
            if (Model.possuiDisturbioRenal == 0)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-7\">\r\n                <b>");
#nullable restore
#line (138,21)-(138,56) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiDisturbioRenal));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n");
#nullable restore
#line (141,9)-(141,28) "Views/Historico_Clinico/Details.cshtml"
            }
            // Hormonal disturbance starts a new 12-column row with a 5-column cell.
            if (Model.possuiDisturbioHormonal == 1)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
#nullable restore
#line (143,21)-(143,59) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiDisturbioHormonal));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n");
#nullable restore
#line (145,9)-(151,9) "Views/Historico_Clinico/Details.cshtml"
            }
            if (Model.possuiDisturbioHormonal == 0)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
#nullable restore
#line (148,21)-(148,59) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiDisturbioHormonal));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n");
#nullable restore
#line (151,9)-(151,28) "Views/Historico_Clinico/Details.cshtml"
            }
            // The circulatory cell is 3 columns wide for either answer and sits after the hormonal
            // cell.
            if (Model.possuiDisturbioCirculatorio == 1)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-3\">\r\n                <b>");
#nullable restore
#line (153,21)-(153,61) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiDisturbioCirculatorio));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n");
#nullable restore
#line (155,9)-(161,9) "Views/Historico_Clinico/Details.cshtml"
            }
            if (Model.possuiDisturbioCirculatorio == 0)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-3\">\r\n                <b>");
#nullable restore
#line (158,21)-(158,61) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiDisturbioCirculatorio));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n");
#nullable restore
#line (161,9)-(161,28) "Views/Historico_Clinico/Details.cshtml"
            }
            // The stress cell is 4 columns wide and closes the 5 + 3 + 4 row.
            if (Model.possuiEstresse == 1)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-4\">\r\n                <b>");
#nullable restore
#line (163,21)-(163,53) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiEstresse));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n");
#nullable restore
#line (165,9)-(171,9) "Views/Historico_Clinico/Details.cshtml"
            }
            if (Model.possuiEstresse == 0)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-4\">\r\n                <b>");
#nullable restore
#line (168,21)-(168,53) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.possuiEstresse));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n");
#nullable restore
#line (171,9)-(179,9) "Views/Historico_Clinico/Details.cshtml"
            }

            // Psychological changes follow the detail pattern. For 1, a 5-column answer is paired
            // with a 7-column cell showing alteracoesPsicologicasQual. For 0, one 12-column "Não"
            // cell is written.
            if (Model.alteracoesPsicologicas == 1)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
#nullable restore
#line (176,21)-(176,61) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.alteracoesPsicologicas));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n            <dd class=\"col-sm-7\">\r\n                <b>");
#nullable restore
#line (179,21)-(179,58) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.alteracoesPsicologicasQual));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;");
#nullable restore
#line (179,95)-(179,133) "Views/Historico_Clinico/Details.cshtml"
// Writes the psychological detail value only in the "Sim" case. A null value leaves the cell with
// just its label.
Write(Html.DisplayFor(model => model.alteracoesPsicologicasQual));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n            </dd>\r\n");
#nullable restore
#line (181,9)-(187,9) "Views/Historico_Clinico/Details.cshtml"
            }
            // The "Não" case drops the detail field and fills the whole row.
            if (Model.alteracoesPsicologicas == 0)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-12\">\r\n                <b>");
#nullable restore
#line (184,21)-(184,61) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.alteracoesPsicologicas));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n");
#nullable restore
#line (187,9)-(187,28) "Views/Historico_Clinico/Details.cshtml"
            }

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n");
#nullable restore
#line (189,9)-(197,9) "Views/Historico_Clinico/Details.cshtml"
            // Oncological history uses the same 5 + 7 layout for 1 and a full-width cell for 0.
            // Other values show nothing.
            if (Model.antecedentesOncologicos == 1)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
#nullable restore
#line (192,21)-(192,60) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.antecedentesOncologicos));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n            <dd class=\"col-sm-7\">\r\n                <b>");
#nullable restore
#line (195,21)-(195,57) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.antecedentesOncologicosQual));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;");
#nullable restore
#line (195,94)-(195,132) "Views/Historico_Clinico/Details.cshtml"
// Writes the oncological detail value next to its label in the 7-column cell.
Write(Html.DisplayFor(model => model.antecedentesOncologicosQual));

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n            </dd>\r\n");
#nullable restore
#line (197,9)-(203,9) "Views/Historico_Clinico/Details.cshtml"
            }
            // The "Não" case writes a single full-width cell without the detail field.
            if (Model.antecedentesOncologicos == 0)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-12\">\r\n                <b>");
#nullable restore
#line (200,21)-(200,60) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.antecedentesOncologicos));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n");
#nullable restore
#line (203,9)-(203,28) "Views/Historico_Clinico/Details.cshtml"
            }

#line default
#line hidden
#nullable disable
WriteLiteral("\r\n");
#nullable restore
#line (205,9)-(211,9) "Views/Historico_Clinico/Details.cshtml"
            // Heart problem and pacemaker form one row: 5 + 7 = 12 columns, whichever answer each
            // holds.
            if (Model.problemaCardiaco == 1)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
#nullable restore
#line (208,21)-(208,58) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.problemaCardiaco));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n");
#nullable restore
#line (211,9)-(216,9) "Views/Historico_Clinico/Details.cshtml"
            }
            if (Model.problemaCardiaco == 0)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
#nullable restore
#line (214,21)-(214,58) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.problemaCardiaco));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n");
#nullable restore
#line (216,9)-(222,9) "Views/Historico_Clinico/Details.cshtml"
            }
            // The pacemaker cell is 7 columns wide for both answers and completes the row after
            // the heart problem cell.
            if (Model.marcapasso == 1)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-7\">\r\n                <b>");
#nullable restore
#line (219,21)-(219,53) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.marcapasso));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n");
#nullable restore
#line (222,9)-(227,9) "Views/Historico_Clinico/Details.cshtml"
            }
            if (Model.marcapasso == 0)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-7\">\r\n                <b>");
#nullable restore
#line (225,21)-(225,53) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.marcapasso));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n");
#nullable restore
#line (227,9)-(233,9) "Views/Historico_Clinico/Details.cshtml"
            }
            // Hypertension and hypotension form the last row of the list: 5 + 7 = 12 columns.
            if (Model.hipertensao == 1)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
#nullable restore
#line (230,21)-(230,55) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.hipertensao));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Sim\r\n            </dd>\r\n");
#nullable restore
#line (233,9)-(238,9) "Views/Historico_Clinico/Details.cshtml"
            }
            if (Model.hipertensao == 0)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-5\">\r\n                <b>");
#nullable restore
#line (236,21)-(236,55) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.hipertensao));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n");
#nullable restore
#line (238,9)-(244,9) "Views/Historico_Clinico/Details.cshtml"
            }
            // The hypotension cell is 7 columns wide for either answer. In the "Sim" case its
            // closing tag has different indentation in the literal, which changes only whitespace
            // in the HTML.
            if (Model.hipotensao == 1)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-7\">\r\n                <b>");
#nullable restore
#line (241,21)-(241,55) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.hipotensao));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Sim\r\n        </dd>\r\n");
#nullable restore
#line (244,9)-(249,16) "Views/Historico_Clinico/Details.cshtml"
            }
            // A hypotension answer of 0 writes "Não" in a cell of the same width.
            if (Model.hipotensao == 0)
            {

#line default
#line hidden
#nullable disable
WriteLiteral("            <dd class=\"col-sm-7\">\r\n                <b>");
#nullable restore
#line (247,21)-(247,55) "Views/Historico_Clinico/Details.cshtml"
Write(Html.DisplayNameFor(model => model.hipotensao));

#line default
#line hidden
#nullable disable
WriteLiteral("</b>&nbsp;Não\r\n            </dd>\r\n");
#nullable restore
#line (249,9)-(249,28) "Views/Historico_Clinico/Details.cshtml"
            }

#line default
#line hidden
#nullable disable
// Closes the list and container, then writes a "Voltar" button with no href. That button depends
// entirely on a client-side goBack function named in its onclick.
WriteLiteral(@"    </dl>
</div>
<div>
    <a class=""btn btn-info"" style=""margin-right:2rem"" onclick=""goBack()""><i class=""fas fa-caret-left fa-fw""></i>Voltar</a>
    ");
            // Begin pushes a new context for an <a> element written with both start and end tags.
            // The long string identifies this element occurrence. The async lambda is the
            // element's child content and runs only when output content is requested further down.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("a", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "1b57d7b138c7ebe0db2cb27f63d59d479160d7b4d815c49456d9d850ba16d8c938686", async() => {
                // The child content is the link text "Editar".
                WriteLiteral("Editar");
            }
            );
            // Obtains a fresh AnchorTagHelper for this element from the page.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper>();
            // Adding the tag helper to the context is what makes the runner process it. A tag
            // helper that is not added would leave the <a> unchanged.
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper);
            // The class attribute is not bound to any tag helper property, so it is added as a
            // plain HTML attribute and copied to the output.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            // Sets the target action to "Edit". No controller is assigned here.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.Action = (string)__tagHelperAttribute_1.Value;
            // Records asp-action on the context as well, alongside the value already assigned to
            // the property.
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            // The asp-route-idCliente value is assigned through the RouteValues indexer, so the
            // dictionary must already exist. If it is null, rendering stops with an
            // InvalidOperationException that names the attribute and the property.
            if (__Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues == null)
            {
                throw new InvalidOperationException(InvalidTagHelperIndexerAssignment("asp-route-idCliente", "Microsoft.AspNetCore.Mvc.TagHelpers.AnchorTagHelper", "RouteValues"));
            }
            // Starts a buffer, so the next write becomes the attribute value instead of page
            // output.
            BeginWriteTagHelperAttribute();
#nullable restore
#line (250,65)-(250,78) "Views/Historico_Clinico/Details.cshtml"
// Writes the client id into the attribute buffer. Model was already dereferenced by the conditions
// above, so a null Model would have failed before this point.
WriteLiteral(Model?.idCliente);

#line default
#line hidden
#nullable disable
            // Closes the buffer and takes its contents as a string, so the route value is always
            // text. For example, an id of 7 becomes "7".
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // Stores the id under the key "idCliente". When the link is built, that key becomes
            // part of the Edit URL.
            __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["idCliente"] = __tagHelperStringValueBuffer;
            // Records the bound route attribute on the context, using the value just stored in
            // RouteValues.
            __tagHelperExecutionContext.AddTagHelperAttribute("asp-route-idCliente", __Microsoft_AspNetCore_Mvc_TagHelpers_AnchorTagHelper.RouteValues["idCliente"], global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Runs the anchor tag helper, which builds the href from the action and route values
            // and writes it into the context's Output.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // The child content is rendered only if the tag helper has not already set the
            // element's content. In that case the link text becomes "Editar".
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished element, for example <a class="btn btn-info"
            // href="...">Editar</a>, into the page output.
            Write(__tagHelperExecutionContext.Output);
            // End pops this element's context and restores the previous one. Begin and End must
            // stay paired, or later tag helper elements would use the wrong context.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Closes the button container, which ends the page body.
            WriteLiteral("\r\n</div>\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are filled before ExecuteAsync runs. The default! initializers only
        /// satisfy nullability, so the properties must not be read before that.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// The Html helper is typed to Historico_Clinico. That lets lambdas such as model =&gt;
        /// model.possuiDoenca in DisplayNameFor and DisplayFor resolve against the model's
        /// properties.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<zalvono.Models.Historico_Clinico> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
