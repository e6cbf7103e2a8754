/*
 * Runs one OleDb command as a wizard task inside a transaction that tasks sharing a connection
 * string hold in common through WizardData.SharedData. The first task to see a connection string
 * opens the connection, begins a transaction, stores both under that string and marks itself as
 * owner. Later tasks reuse the stored pair. Only the owner commits or rolls back the transaction
 * and disposes the connection, while every task disposes its own command. Execute reports failures
 * in a message box and returns false instead of throwing.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Globalization;
using Elrora.Shared;

namespace ZaltaVex.AppDom.Wizards.v5
{
	public class ExecuteDatabaseCommandTask : Task
	{
		private string _connectionString;
		private OleDbCommand _command;
		/// <summary>
		/// True only in the task that created the shared connection and transaction, which alone
		/// may end the transaction and dispose the connection.
		/// </summary>
		bool _openedConnection = false;
		private string _description;

		public ExecuteDatabaseCommandTask(string connectionString, OleDbCommand command, string description) 
		{
			ConnectionString = connectionString;
			Command = command;
			Description = description;
		}

		public string ConnectionString 
		{
			get 
			{
				return _connectionString;
			} 
			set 
			{
				_connectionString = value;
			}
		}

		public OleDbCommand Command 
		{
			get 
			{
				return _command;
			} 
			set 
			{
				_command = value;
			}
		}

		public string Description 
		{
			get 
			{
				return _description;
			} 
			set 
			{
				_description = value;
			}
		}

		protected override bool Execute()
		{
			try 
			{
				// A missing command or an empty connection string fails silently, without the
				// message box.
				if (Command == null || ConnectionString == null || ConnectionString.Length == 0) 
				{
					return false;
				}

				// Both lookups are keyed by the connection string exactly as given, before any
				// provider prefix is added.
				OleDbConnection connection = WizardData.SharedData[ConnectionString] as OleDbConnection;
				OleDbTransaction transaction = WizardData.SharedData[ConnectionString + ".Transaction"] as OleDbTransaction;

				if (connection == null) 
				{
					int index = ConnectionString.ToLower(CultureInfo.InvariantCulture).IndexOf("provider");

					// The check is case-insensitive, so "Data Source=srv;Initial Catalog=db"
					// becomes "Provider=SQLOLEDB;Data Source=srv;Initial Catalog=db", while a
					// string already naming a provider is used as is.
					connection = new OleDbConnection(((index == -1) ? "Provider=SQLOLEDB;" : "") + ConnectionString);
					connection.Open();
					transaction = connection.BeginTransaction();

					WizardData.SharedData[ConnectionString] 				= connection;
					WizardData.SharedData[ConnectionString + ".Transaction"]= transaction;

					_openedConnection = true;
				}

				// The command must be enlisted in the shared transaction, because OleDb rejects
				// commands on a connection with a pending transaction unless they carry it.
				Command.Connection = connection;
				Command.Transaction = transaction;
				Command.ExecuteNonQuery();
				return true;
				
			} 
			catch (Exception ex) 
			{
				MessageBoxEx.Show(WorkStep, String.Format(CultureInfo.InvariantCulture, "Could not execute command: {0}", ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

		protected override bool RollBack()
		{
			try 
			{
				if (Command != null) 
				{
					// Non-owning tasks leave the shared transaction and connection alone so that
					// the owner can end them.
					if (_openedConnection) 
					{
						Command.Transaction.Rollback();
						Command.Connection.Dispose();
					}
					Command.Dispose();
				}
			}
			catch 
			{
				return false;
			}

			return true;
		}

		protected override bool Commit()
		{
			try 
			{
				if (Command != null) 
				{
					if (_openedConnection) 
					{
						// Any failure in commit or dispose is swallowed and reported only as a
						// false return.
						Command.Transaction.Commit();
						Command.Connection.Dispose();
					}
					Command.Dispose();
				}
			}
			catch 
			{
				return false;
			}

			return true;
		}

		public override string GetTaskDescription(bool presentTense) 
		{
			if (_description == null) 
			{
				return String.Format("{0} database command", presentTense ? "Executing" : "Execute");
			}
			else 
			{
				// A null description gives "Executing database command"; otherwise the description
				// follows a colon.
				return String.Format("{0} database command: {1}", presentTense ? "Executing" : "Execute", _description);
			}
		}




	}
}
