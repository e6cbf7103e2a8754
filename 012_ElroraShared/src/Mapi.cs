/*
 * Sends an e-mail through the Windows Simple MAPI MAPISendMail call, with one recipient and at
 * most one file attachment. SendMail fills the nested interop structs and copies the recipient and
 * attachment descriptors into unmanaged memory that the message points to. It then makes the call
 * and frees that memory. Attachment bytes, when given, are first written to a temporary file whose
 * path goes to MAPI; otherwise the attachment name is resolved to a full path on disk.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Elrora.Shared {
	public class Mapi {
        #region Win32 Helper Class
        [SuppressUnmanagedCodeSecurity]
        class Win32
        {
            [DllImport("mapi32", CharSet=CharSet.Auto, SetLastError=true)]
            public static extern int MAPISendMail (
                int Session,
                int uiParam,
                ref MapiMessage message,
                int flags,
                int reserved);

           
            public struct MapiFileDesc
            {
                public uint Reserved;
                public int Flags;
                public int Position;
                public string PathName;
                public string FileName;
                public int FileType;
            }

            /// <summary>
            /// Field order follows the native message layout. Recips and Files must point at
            /// unmanaged copies of descriptor structs, with RecipCount and FileCount giving how
            /// many there are.
            /// </summary>
            public struct MapiMessage
            {
                public uint Reserved;
                public string Subject;
                public string NoteText;
                public string MessageType;
                public string DateReceived;
                public string ConversationID;
                public uint Flags;
                public uint Originator;
                public uint RecipCount;
                public IntPtr Recips;
                public uint FileCount;
                public IntPtr Files;
            }

            public struct MapiRecipDesc
            {
                public uint Reserved;
                public uint RecipClass;
                public string Name;
                public string Address;
                public uint EIDSize;
                public uint EntryID;
            }
        }
#endregion

        public Mapi() {
		}

        public static void SendMail(string to, string from, string subject, string message, string attachmentName, byte[] attachment)
        {
            Win32.MapiMessage msg = new Win32.MapiMessage();

            msg.Reserved = 0;
            msg.Subject = subject;
            msg.NoteText = message;
            msg.DateReceived = null;
            msg.ConversationID = null;
            msg.Flags = 0;
            msg.Originator = 0;
            msg.RecipCount = 0;
            msg.Recips = IntPtr.Zero;
            msg.FileCount = 0;
            msg.Files = IntPtr.Zero;

            Win32.MapiRecipDesc recipient = new Win32.MapiRecipDesc();

            recipient.Reserved = 0;
            recipient.RecipClass = 1; // TO
            recipient.Name = to;
            // The address carries an SMTP: prefix, while the display name is the bare to string.
            recipient.Address = "SMTP:" + to;
            recipient.EIDSize = 0;
            recipient.EntryID = 0;

            // The block is sized for exactly one recipient descriptor, matching a RecipCount of 1.
            int size = Marshal.SizeOf(recipient);
            msg.Recips = Marshal.AllocHGlobal(size);

            msg.RecipCount = 1;
            Marshal.StructureToPtr(recipient,msg.Recips,false);

            if(attachmentName != null)
            {
                Win32.MapiFileDesc att = new Win32.MapiFileDesc();
	            att.Reserved = 0;
	            att.Flags = 0;
	            att.Position = -1;
	            // Only the file-name part is shown as the attachment's name; PathName says where
	            // its content is read from.
	            att.FileName = System.IO.Path.GetFileName(attachmentName);
	            att.FileType = 0;

                // Attachment bytes take precedence over the file named by attachmentName and are
                // written to a new file created by GetTempFileName.
                if (attachment != null) {
                    string fileName = System.IO.Path.GetTempFileName();
                    att.PathName = fileName;
                    using (System.IO.FileStream s = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None)) {
                        s.Write(attachment, 0, attachment.Length);
                    }
                } else {
                    att.PathName = System.IO.Path.GetFullPath(attachmentName);
                }

                msg.Files = Marshal.AllocHGlobal(Marshal.SizeOf(att));
                Marshal.StructureToPtr(att, msg.Files, false);
                msg.FileCount = 1;
            }

            // The return code goes to ThrowExceptionForHR, which throws only for a failure
            // HRESULT; the last Win32 error is checked as well.
            int r = Win32.MAPISendMail(0,0,ref msg, 0x00000001 | 0x00000008, 0);
            Marshal.ThrowExceptionForHR(r);

            int err = Marshal.GetLastWin32Error();

            if(err != 0)
                Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());

            // The unmanaged descriptor blocks are freed after the call returns, because MAPI reads
            // them during the call.
            Marshal.FreeHGlobal(msg.Recips);
            if (msg.Files != IntPtr.Zero)
                Marshal.FreeHGlobal(msg.Files);
        }
    }
}
