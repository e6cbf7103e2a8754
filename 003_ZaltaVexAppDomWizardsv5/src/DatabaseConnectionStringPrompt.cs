using System.Windows.Forms;
using Elrora.Shared;

namespace ZaltaVex.AppDom.Wizards.v5
{
	/// <summary>Asks for a database connection string, starting from the one given.</summary>
	public static class DatabaseConnectionStringPrompt
	{
		/// <summary>The string entered, or null when cancelled.</summary>
		public static string ShowDialog(IWin32Window owner, string connectionString)
		{
			using (MessageBoxEx box = new MessageBoxEx(null, "Enter the connection string of the database:", "Database Connection", MessageBoxButtons.OKCancel, MessageBoxIcon.None))
			{
				TextBox text = new TextBox { Text = connectionString, Width = 400 };
				box.AddCustomControl(text);
				return box.ShowDialog(owner) == DialogResult.OK ? text.Text : null;
			}
		}
	}
}
