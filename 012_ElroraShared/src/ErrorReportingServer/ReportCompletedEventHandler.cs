namespace Elrora.Shared.ErrorReportingServer
{
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.26")]
        public delegate void ReportCompletedEventHandler(object sender, System.ComponentModel.AsyncCompletedEventArgs e);
}
