/*
 * Serves the WCF side of the network license monitor, where a client process connects, agrees a
 * session key and then sends commands that check licenses out, in, back to the pool and keep them
 * alive. Connect must come first: it checks the protocol version, registers the caller's callback
 * channel and process id with the shared manager, runs a Diffie-Hellman exchange and stores the
 * resulting key on the ProcessClient. HandleMessage finds that ProcessClient again from the same
 * callback channel, reads the message bytes with its session key and hands the parsed message to
 * HandleMessageInternal. HandleMessageInternal dispatches on the command. Errors leave as typed
 * FaultExceptions that are logged when they are built.
 */
using System;
using ZaltaVex.Licensing.Nlm.v5;
using System.ServiceModel;
using System.ServiceModel.Description;
using ZaltaVex.Licensing.v5;
using System.Security.Cryptography.X509Certificates;
using System.Timers;

namespace ZaltaVex.Licensing.Nlm.Core.v5 {
	[ServiceBehavior(
		Namespace="http://www.nlm-services.example/services/2009/nlm/",
		ConcurrencyMode=ConcurrencyMode.Multiple,
		IncludeExceptionDetailInFaults=true
	)]
	[CallbackBehavior(
		IncludeExceptionDetailInFaults=true
	)]
	public partial class NetworkLicenseMonitorService : INetworkLicenseMonitor {
		// ================================================================
		private static NetworkLicenseManager Mgr {
			// ================================================================
			get { return NetworkLicenseManager.Instance; }
		} 
#region Connection lifespan

		// ================================================================
		public NetworkLicenseMessage Connect(NetworkLicenseMessage message, int desiredVersion) {
			// ================================================================
			Mgr.Logger.Log(message.Machine(), MessageSeverity.Normal, "Connect");
			// Only version 3 passes; a request for 2 or 4 throws with a message giving 3 as both
			// the minimum and the maximum.
			if (desiredVersion < 3 || desiredVersion > 3)
				throw NetworkLicenseServiceExceptionResult("Incompatible protocol version! Desired version: {0}, minimum {1}, maximum {2}", desiredVersion, 3, 3);

			try {
				// The callback channel of the current call identifies this client; HandleMessage
				// later looks the instance up by the same channel, so it must be the one
				// registered here.
				var client = OperationContext.Current.GetCallbackChannel<INetworkLicenseClientCallback>();
				var pc = new ProcessClient(client, message.ProcessId());
				var inst = Mgr.ConnectLicenseInstance(message.Machine(), message.LicenseString(), pc);
				inst.ProtocolVersion = desiredVersion;
				inst.Username = message.Properties().GetProperty("username");
				string lstr, pbs;
				// Both the "lstr" and "A" properties are required, and a request missing either
				// one is refused.
				if (!message.Properties().TryGetValue("lstr", out lstr) || !message.Properties().TryGetValue("A", out pbs))
					throw NetworkLicenseServiceExceptionResult("Invalid request!");
				// The exchange is built from the decoded "A" bytes, and the shared secret comes
				// from the client's "lstr" bytes; the server's own public key then goes back under
				// the same "lstr" name.
				var svr = new DiffieHellmanKeyExchange(Convert.FromBase64String(pbs));
				try {
					// The secret becomes the ProcessClient's session key, which HandleMessage uses
					// for every later message in both directions.
					pc.SessionKey = svr.GetSharedSecret(Convert.FromBase64String(lstr));
					var respkey = svr.GetPublicKeyData();
					var resp = new NetworkLicenseMessage(NetworkLicenseCommand.Connected);
					resp.Properties().SetProperty("lstr", Convert.ToBase64String(respkey));

					// Send out important stuff
					var connectionTimeout = Mgr.Config.DeadConnectionTimeout;
					var heartbeatInterval = Mgr.Config.HeartbeatInterval;
					var maxCheckout = Mgr.Config.MaxCheckoutLength;
					// The heartbeat interval, dead-connection timeout and longest checkout are
					// sent as their default string forms.
					resp.Properties().SetProperty("heartbeat", heartbeatInterval.ToString());
					resp.Properties().SetProperty("timeout", connectionTimeout.ToString());
					resp.Properties().SetProperty("maxCheckout", maxCheckout.ToString());

					// Signing is the last step, once every property of the response has been set.
					Mgr.Authority.GetNetworkLicenseCertificate().SignNetworkLicenseMessage(resp);
					return resp;
				} finally {
					// Disposes the key exchange both when the response is returned and when an
					// exception leaves the block.
					if (svr != null)
						svr.Dispose();
				}
			} catch (NetworkLicenseManagerException ex) {
				var details = new NetworkLicenseServiceExceptionDetails(ex.Message);
				details.ExceptionMessage = ex.ToString();
				throw NetworkLicenseServiceExceptionResult(details);
			} catch (NetworkLicenseServiceException ex) {
				throw NetworkLicenseServiceExceptionResult(ex.Details);
			}
		}

		// ================================================================
		public byte[] HandleMessage(byte[] message) {
			// ================================================================
			var client = OperationContext.Current.GetCallbackChannel<INetworkLicenseClientCallback>();
			// A callback with no registered license instance has not gone through Connect, so it
			// is rejected before its bytes are read.
			var inst = Mgr.FindLicenseInstance(client);
			if (inst == null)
				throw NetworkLicenseServiceExceptionResult("Not currently connected!");

			var pc = inst.FindProcessClient(client);
			// The message is read with the session key agreed in Connect for this process client.
			var nlm = new NetworkLicenseMessage(message, pc.SessionKey);
			Mgr.Logger.Log(nlm.Machine(), MessageSeverity.Normal, "{0}", nlm.Command());

			// Retrieve response key
			string rstr;
			// If "B" is absent, rstr stays null, and HandleMessageInternal then rejects the
			// message as not connected.
			nlm.Properties().TryGetValue("B", out rstr);

			var resp = this.HandleMessageInternal(inst, nlm, rstr);
			if (resp == null)
				return null;

			if (rstr == "YES")
				resp.MessageId(nlm.MessageId());

			// The reply is turned into bytes with the same session key that was used to read the
			// request.
			return resp.ToByteArray(pc.SessionKey);
		}
#endregion
#region Static utility methods
		// ================================================================
		// Utility methods
		// ================================================================
		// ================================================================
		private static Exception NetworkLicenseServiceExceptionResult(string e, params object[] args) {
			// ================================================================
			var result = new NetworkLicenseServiceExceptionDetails(e, args);
			// Both overloads end here, so every fault is built and logged in the same way.
			return NetworkLicenseServiceExceptionResult(result);
		}

		// ================================================================
		private static Exception NetworkLicenseServiceExceptionResult(NetworkLicenseServiceExceptionDetails e) {
			// ================================================================
			var reason = new FaultReason(e.Message);
			// The details travel as the typed fault detail, and their message becomes the fault
			// reason.
			var ex = new FaultException<NetworkLicenseServiceExceptionDetails>(e, reason);
			Mgr.Logger.Log(null, MessageSeverity.Error, e.ToString());
			// The exception is returned rather than thrown, so each caller writes its own throw
			// statement.
			return ex;
		}

		// ================================================================
		private static NetworkLicenseMessage NetworkLicenseStringFailed(string message) {
			// ================================================================
			var result = new NetworkLicenseMessage(NetworkLicenseCommand.NetworkLicenseFailed);
			// The optional text travels in the license string field; the overload with no argument
			// leaves it null.
			result.LicenseString(message);
			return result;
		}
		// ================================================================
		private static NetworkLicenseMessage NetworkLicenseStringFailed() {
			// ================================================================
			return NetworkLicenseStringFailed(null);
		}
#endregion
		// ================================================================
		private NetworkLicenseMessage HandleMessageInternal(NetworkLicenseInstance licenseInst, NetworkLicenseMessage message, string returnKey) {
			// ================================================================
			if (message == null)
				throw new ArgumentNullException("message");

			// Only a return key of exactly "1" is accepted; null, missing or any other value is
			// answered as not connected.
			if (returnKey != "1")
				throw NetworkLicenseServiceExceptionResult("Not currently connected!");

			try {
				switch (message.Command()) {
					case NetworkLicenseCommand.NetworkLicenseRequest:
						Mgr.Logger.Log(message.Machine(), MessageSeverity.Normal, "Checking license in/out");
						// When Use returns false, the break below leads to the failure response at
						// the end of the method.
						if (Mgr.Use(licenseInst, message.ProcessId())) {
							Mgr.Logger.Log(message.Machine(), MessageSeverity.Normal, "License checked out OK");
							// This path passes true to NetworkLicenseSuccess, while every other
							// success path passes false.
							return NetworkLicenseSuccess(licenseInst, true);
						} else {
							Mgr.Logger.Log(message.Machine(), MessageSeverity.Warning, "Network license unavailable, failure pending");
							break;
						}
					// Answered without calling the manager: the reply is always a bare
					// NetworkLicenseReleased message.
					case NetworkLicenseCommand.NetworkLicenseIsRedundant:
						Mgr.Logger.Log(message.Machine(), MessageSeverity.Normal, "Client is asking if license is redundant once the software has been made Permanent.");
						var redundant = new NetworkLicenseMessage(NetworkLicenseCommand.NetworkLicenseReleased);
						return redundant;
					case NetworkLicenseCommand.NetworkLicenseReleased:
						Mgr.Release(licenseInst, message.ProcessId());
						Mgr.Logger.Log(message.Machine(), MessageSeverity.Normal, "Client released license back into pool");
						return NetworkLicenseSuccess(licenseInst, false);
					case NetworkLicenseCommand.NetworkLicenseCancel:
						Mgr.DisconnectLicenseInstance(licenseInst, message.ProcessId());
						Mgr.Logger.Log(message.Machine(), MessageSeverity.Normal, "Connection cancelled");
						return NetworkLicenseSuccess(licenseInst, false);
					case NetworkLicenseCommand.NetworkLicenseHeartbeat:
						// A heartbeat calls Use again, just as a request does; a null instance or
						// a refused Use both fall through to the failure response.
						if (licenseInst != null && Mgr.Use(licenseInst, message.ProcessId())) {
							return NetworkLicenseSuccess(licenseInst, false);
						} else {
							Mgr.Logger.Log(message.Machine(), MessageSeverity.Warning, "Network license unavailable, failure pending");
							break;
						}
					case NetworkLicenseCommand.CheckoutLicense:
						// If "expires" is absent, the checkout gets DateTime.MinValue; the
						// username comes from the message itself.
						Mgr.Checkout(licenseInst, message.UnpackableProperty<DateTime>("expires", DateTime.MinValue), message.Value("username"));
						Mgr.Logger.Log(message.Machine(), MessageSeverity.Warning, "User {0} checking out license", licenseInst.Username);
						return NetworkLicenseSuccess(licenseInst, false);
					case NetworkLicenseCommand.CheckinLicense:
						Mgr.Checkin(licenseInst);
						Mgr.Logger.Log(message.Machine(), MessageSeverity.Normal, "Checking license back in");
						return NetworkLicenseSuccess(licenseInst, false);
					default:
						// An unrecognised command throws, and the catch blocks below log it and
						// rethrow it.
						throw new NetworkLicenseManagerException("Unknown command: {0}", message.Command());
				}
			} catch (FaultException<NetworkLicenseServiceExceptionDetails>) {
				// Faults were already logged when they were built, so they pass through without a
				// second log entry.
				throw;
			} catch (NetworkLicenseException e) {
				// Known exception, log. The client will get the message
				var msg = new LogMessage(e.Message, e.ToString(), MessageSeverity.Error, message.Machine());
				Mgr.Logger.Log(msg);
				// A bare throw rethrows the original exception with its stack trace intact.
				throw;
			} catch (Exception e) {
				Mgr.Logger.Log(message.Machine(), MessageSeverity.Error, e.ToString());
				throw;
			}

			// Reached only through the breaks after a failed Use, on a request or on a heartbeat.
			return NetworkLicenseStringFailed();
		}

	}
}
