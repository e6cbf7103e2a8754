using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Elrora.Shared
{
    /// <summary>
    /// A check box whose value may be inherited: on each paint it asks CalculatingInheritedState
    /// for the inherited state, and when its own state differs it shows ForeColorOnOverride.
    /// </summary>
    public class InheritedTriStateCheckBox : CheckBox
    {
        private Color _foreColorOnOverride = Color.Empty;
        private Color _notForeColor;
        private bool _isOverridden;

        public InheritedTriStateCheckBox()
        {
            _notForeColor = base.ForeColor;
        }

        public virtual Color ForeColorOnOverride
        {
            get { return _foreColorOnOverride; }
            set { _foreColorOnOverride = value; Invalidate(); }
        }

        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                base.ForeColor = value;
                _notForeColor = value;
            }
        }

        [Browsable(false)]
        public bool IsOverridden
        {
            get { return _isOverridden; }
        }

        public event InheritedTriStateEventHandler CalculatingInheritedState;
        protected virtual void OnCalculatingInheritedState(InheritedTriStateEventArgs e)
        {
            if (CalculatingInheritedState != null)
                CalculatingInheritedState(this, e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!DesignMode && Parent != null)
            {
                InheritedTriStateEventArgs args = new InheritedTriStateEventArgs();
                OnCalculatingInheritedState(args);
                _isOverridden = args.CheckState != CheckState;
                base.ForeColor = _isOverridden && !_foreColorOnOverride.IsEmpty ? _foreColorOnOverride : _notForeColor;
            }
            base.OnPaint(e);
        }
    }
}
