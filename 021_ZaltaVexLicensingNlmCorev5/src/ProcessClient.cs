using System;
using System.Security.Cryptography;
using System.ServiceModel;
using ZaltaVex.Licensing.Nlm.v5;

namespace ZaltaVex.Licensing.Nlm.Core.v5 {
	// ========================================================
	public sealed class ProcessClient : IComparable<ProcessClient>, IComparable {
		// ========================================================
		internal INetworkLicenseClientCallback CallbackClient;
		/// <summary>
		/// These fields are internal, so code in the same assembly can change them without going
		/// through the properties.
		/// </summary>
		internal bool InUseFlag;
		internal int ProcessIdValue;
		internal DateTime LastHeartbeatTime;
		internal byte[] SessionKeyBytes;

		// ========================================================
		public ProcessClient(INetworkLicenseClientCallback client, int processId) {
			this.CallbackClient = client;
			this.ProcessIdValue = processId;
			// Without a callback, LastHeartbeat keeps its default DateTime.MinValue instead of the
			// creation time.
			if (client != null)
				this.LastHeartbeatTime = DateTime.Now;
		}

		/// <summary>
		/// Gets or sets the client callback.
		/// </summary>
		/// <value>The client to call back on server command.</value>
		// ========================================================
		public INetworkLicenseClientCallback Client { 
			// ========================================================
			get { return this.CallbackClient; }
			private set { this.CallbackClient = value; }
		}

		/// <summary>
		/// Gets the client channel.
		/// </summary>
		/// <value>The client callback as a channel, or <c>null</c>.</value>
		// ========================================================
		public IClientChannel Channel {
			// ========================================================
			get {
				// The result is null when the callback is not a channel, and IsConnected is then
				// false.
				return this.Client as IClientChannel;
			}
		}
		/// <summary>
		/// Gets a value indicating whether this <see cref="ProcessClient"/> is connected.
		/// </summary>
		/// <value><c>true</c> if connected; otherwise, <c>false</c>.</value>
		// ========================================================
		public bool IsConnected {
			// ========================================================
			get {
				// Only the Opened state counts as connected. Created, Opening, Closing, Closed and
				// Faulted all report false.
				return this.Channel != null && this.Channel.State == CommunicationState.Opened;
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="ProcessClient"/> is currently running.
		/// </summary>
		/// <value><c>true</c> if running; otherwise, <c>false</c>.</value>
		// ========================================================
		public bool InUse {
			// ========================================================
			get { return this.InUseFlag; }
			set { this.InUseFlag = value; }
		}
		/// <summary>
		/// Gets the process id.
		/// </summary>
		/// <value>The process id.</value>
		// ========================================================
		public int ProcessId {
			// ========================================================
			get { return this.ProcessIdValue; }
			private set { this.ProcessIdValue = value; }
		}
		/// <summary>
		/// Gets or sets the last time the client graced us with its presence.
		/// </summary>
		/// <value>The last heartbeat.</value>
		// ========================================================
		public DateTime LastHeartbeat {
			// ========================================================
			get { return this.LastHeartbeatTime; }
			set { this.LastHeartbeatTime = value; }
		}
		/// <summary>
		/// Gets or sets the session key.
		/// </summary>
		/// <value>The session key.</value>
		// ========================================================
		public byte[] SessionKey {
			// ========================================================
			get { return this.SessionKeyBytes; }
			// The array is stored as given, not copied, so changes made through another reference
			// are shared.
			set { this.SessionKeyBytes = value; }
		}

		// ========================================================
		public int CompareTo(ProcessClient client) {
			// ========================================================
			if (client == null)
				return 1;
			// Entries are grouped by callback, ordered by its hash code, and within one callback
			// by process id. A null argument sorts first.
			if (this.Client != client.Client)
				return this.Client.GetHashCode().CompareTo(client.Client.GetHashCode());
			return this.ProcessId.CompareTo(client.ProcessId);
		}

		// ========================================================
		int IComparable.CompareTo(object client) {
			// ========================================================
			return this.CompareTo(client as ProcessClient);
		}

	}
}
