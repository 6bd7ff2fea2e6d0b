// Stand-in for Rotativa, which is not served here: renders an MVC view with its model to HTML
// and has Debian's wkhtmltopdf turn that into the PDF it sends.
using System.Diagnostics;
using System.IO;
using System.Web.Mvc;

namespace Rotativa
{
    public class ViewAsPdf : ActionResult
    {
        public ViewAsPdf(string viewName, object model)
        {
            ViewName = viewName;
            Model = model;
        }

        public string ViewName { get; }
        public object Model { get; }
        public string FileName { get; set; }

        public override void ExecuteResult(ControllerContext context)
        {
            var html = new StringWriter();
            var view = ViewEngines.Engines.FindView(context, ViewName, null).View;
            view.Render(new ViewContext(context, view, new ViewDataDictionary(Model), new TempDataDictionary(), html), html);
            var start = new ProcessStartInfo("wkhtmltopdf", "-q - -") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            using (var process = Process.Start(start))
            using (var pdf = new MemoryStream())
            {
                process.StandardInput.Write(html.ToString());
                process.StandardInput.Close();
                process.StandardOutput.BaseStream.CopyTo(pdf);
                process.WaitForExit();
                var response = context.HttpContext.Response;
                response.ContentType = "application/pdf";
                // Rotativa adds this header only when FileName is set, quoting the name and
                // choosing attachment or inline; this stub always sends attachment, even when
                // FileName is null.
                response.AddHeader("Content-Disposition", "attachment; filename=" + FileName);
                response.BinaryWrite(pdf.ToArray());
            }
        }
    }
}
