using System;
using System.Threading;
using ED=Infragistics.Win.UltraWinEditors;
using Elrora.Shared;
using ZaltaVex.AppDom.v5;
using ZaltaVex.AppDom.v5.Controls;
using ZaltaVex.CodeVeil.Core.v5;
using Elrora.Shared.Utility;
using ZaltaVex.CodeVeil.EldeVan.v5.Settings;
using ZaltaVex.CodeVeil.EldeVan.v5.Assets;
using W = System.Windows.Forms;

namespace ZaltaVex.CodeVeil.EldeVan.v5.Controls
{
    public partial class SourceAttributesControl : DimpledDropBoxPanel
    {
        public SourceAttributesControl()
        {
            InitializeComponent();
            // LanguageChanged is static, so a language change made in any instance refreshes every
            // instance's label.
            LanguageChanged += SourceAttributesControl_LanguageChanged;
            LanguageCombo.ValueChanged += LanguageCombo_ValueChanged;
            CopyButton.Click += CopyButton_Click;
            CopyButton.Enabled = false;
        }
        private ConfigBase CurrentConfig;
        public ConfigBase Config
        {
            get { return CurrentConfig; }
            set
            {
                CurrentConfig = value;
                UpdateLabel();
            }
        }

        void SourceAttributesControl_LanguageChanged(object sender, EventArgs e) { UpdateLabel();}

        private Func<Type, bool> AttributeFilterFunc;
        public Func<Type, bool> AttributeFilter
        {
            get{return AttributeFilterFunc;}
            set { AttributeFilterFunc = value; }
        }

        public void UpdateLabel()
        {
            // With no config or a failing one, the label is cleared and copying is disabled.
            // CopyButton_Click depends on this because it uses CurrentConfig without a null check.
            if (CurrentConfig == null || !Validation.Validate(CurrentConfig))
            {
                SummaryLabel.Text = null;
                CopyButton.Enabled = false;
                return;
            }
            CopyButton.Enabled = true;
            // The label gets filtered source with markup. The copy uses plain text and no filter,
            // so the clipboard can hold attributes the label hides.
            SummaryLabel.Text = CurrentConfig.GetSourceCode(Settings.CodeVeilEldeVan.Options.AttributesLanguage, SourceCodeFeatures.None, AttributeFilterFunc);
            String Text = null;
            switch (Settings.CodeVeilEldeVan.Options.AttributesLanguage)
            {
                case SourceCodeLanguage.CS:
                    Text = AppResources.bs;
                    break;
                case SourceCodeLanguage.VB:
                    Text = AppResources.bx;
                    break;
            }

            LanguageCombo.Text = Text;
        }
        public static event EventHandler LanguageChanged;
        /// <summary>
        /// Stores the choice in the add-in options, then notifies every instance. The sender is
        /// null.
        /// </summary>
        public static void SetLanguage(SourceCodeLanguage language)
        {
            Settings.CodeVeilEldeVan.Options.AttributesLanguage = language;
            if (LanguageChanged != null) LanguageChanged(null, EventArgs.Empty);
        }

        private void LanguageCombo_ValueChanged(object sender, EventArgs e)
        {
            // Item order matters: index 0 is C#, and any other index, including -1, means VB.
            SetLanguage(LanguageCombo.SelectedIndex == 0 ? SourceCodeLanguage.CS : SourceCodeLanguage.VB);
        }

        private void CopyButton_Click(object sender, EventArgs e)
        {
            W::Clipboard.SetData(W::DataFormats.Text, CurrentConfig.GetSourceCode(Settings.CodeVeilEldeVan.Options.AttributesLanguage, SourceCodeFeatures.PlainText, null));
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (DesignMode) return;
            // A new thread starts on every parent change. Each one waits three seconds so the
            // control is placed under its editor first.
            Thread Thread = new Thread(new ThreadStart(ThreadWork));
            Thread.IsBackground = true;
            Thread.Start();
        }

        private void ThreadWork()
        {
            Thread.Sleep(3000);
            // If the control is disposed or hidden by then, no tips are set.
            if (IsDisposed || !Visible) return;
            Invoke(new W::MethodInvoker(EnsurePowerTip));
        }

        private void EnsurePowerTip()
        {
            // Walks up to the nearest BaseEditorControl and uses its InfoTip. If none is found, no
            // tips are set.
            W::Control parent = Parent;
            while (parent != null)
            {
                BaseEditorControl editor = parent as BaseEditorControl;
                if (editor != null)
                {
                    editor.InfoTip.SetPowerTipInfo(this, AppResources.a);
                    editor.InfoTip.SetPowerTipInfo(SummaryLabel, AppResources.a);
                    editor.InfoTip.SetPowerTipInfo(LanguageCombo, AppResources.l);
                    editor.InfoTip.SetPowerTipInfo(CopyButton, AppResources.fe);
                    break;
                }
                parent = parent.Parent;
            }

        }


            
    }
}
