using System;
using System.Drawing.Design;
using System.Resources;
using System.Web;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Elrora.Shared 
{
	/// <summary>
	/// Indicates which Units to use when processing the value a property.
	/// </summary>
	/// <remarks>
	/// This attribute should be applied to a property that will be using
	/// the <see cref="Elrora.Shared.UnitTypeConverter" /> type converter.  You can
	/// use this attribute to let the converter know which units the value
	/// should be converted to when performing actions like Converting to
	/// a string.
	/// </remarks>
	[AttributeUsage(AttributeTargets.Property , Inherited = true )]
	public sealed class TargetUnitAttribute : Attribute
	{
		/// <summary>
		/// This is set only through the constructor. The parameterless constructor leaves it at the
		/// enum's zero value, which the converter then uses as the target unit.
		/// </summary>
		private Units _targetUnit;

		///<inheritdoc />
		public TargetUnitAttribute() { }

		///<inheritdoc />
		public TargetUnitAttribute( Units targetUnit )
		{
			_targetUnit = targetUnit;
		}

		/// <summary>
		/// Gets the units to use.
		/// </summary>
		public Units TargetUnit
		{
			get { return _targetUnit; }
		}


	}
}
