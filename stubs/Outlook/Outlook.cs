// Stands in for the Outlook COM interop assembly (Microsoft.Office.Interop.Outlook), which NuGet does not serve
// and which can't run here (no COM under Mono). It holds only the types and members Email/EmailClient.cs uses.
// They drive an installed Outlook through late-bound COM calls, so where "Outlook.Application" is registered
// they do the interop assembly's work; elsewhere creating the application fails with "class not registered",
// as the interop assembly does on a machine without Outlook.
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// This stub defines only the enum members the client code passes; the interop assembly defines
    /// every folder type and item type Outlook has.
    /// </summary>
    public enum OlDefaultFolders
    {
        olFolderSentMail = 5
    }

    public enum OlItemType
    {
        olMailItem = 0
    }

    /// <summary>
    /// Wraps one Outlook COM object and calls its members by name.
    /// </summary>
    public abstract class OutlookObject
    {
        internal readonly object Target;

        internal OutlookObject(object target)
        {
            Target = target;
        }

        internal object Invoke(string name, BindingFlags flags, params object[] args)
        {
            return Target.GetType().InvokeMember(name, flags, null, Target, args);
        }

        internal object Get(string name)
        {
            return Invoke(name, BindingFlags.GetProperty);
        }

        internal void Set(string name, object value)
        {
            OutlookObject wrapped = value as OutlookObject;
            Invoke(name, BindingFlags.SetProperty, wrapped != null ? wrapped.Target : value);
        }

        internal object Call(string name, params object[] args)
        {
            return Invoke(name, BindingFlags.InvokeMethod, args);
        }
    }

    public class Application : OutlookObject
    {
        internal Application(object target) : base(target) { }

        public NameSpace GetNamespace(string Type)
        {
            object ns = Call("GetNamespace", Type);
            return ns == null ? null : new NameSpace(ns);
        }

        /// <summary>
        /// Every item is wrapped as a MailItem in this stub, whatever type is asked for. The
        /// interop assembly returns the COM object itself, which callers cast to the item type they
        /// asked for.
        /// </summary>
        public object CreateItem(OlItemType ItemType)
        {
            object item = Call("CreateItem", (int)ItemType);
            return item == null ? null : new MailItem(item);
        }
    }

    public class ApplicationClass : Application
    {
        private const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);

        public ApplicationClass() : base(CreateOutlook()) { }

        private static object CreateOutlook()
        {
            Type type = Type.GetTypeFromProgID("Outlook.Application");
            if (type == null)
                throw new COMException("Outlook.Application is not registered.", REGDB_E_CLASSNOTREG);
            return Activator.CreateInstance(type);
        }
    }

    public class NameSpace : OutlookObject
    {
        internal NameSpace(object target) : base(target) { }

        public Recipient CurrentUser
        {
            get
            {
                object user = Get("CurrentUser");
                return user == null ? null : new Recipient(user);
            }
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            object folder = Call("GetDefaultFolder", (int)FolderType);
            return folder == null ? null : new MAPIFolder(folder);
        }

        public void Logon(object Profile, object Password, object ShowDialog, object NewSession)
        {
            Call("Logon", Profile ?? Type.Missing, Password ?? Type.Missing, ShowDialog, NewSession);
        }
    }

    public class Recipient : OutlookObject
    {
        internal Recipient(object target) : base(target) { }
    }

    public class MAPIFolder : OutlookObject
    {
        internal MAPIFolder(object target) : base(target) { }
    }

    public class MailItem : OutlookObject
    {
        internal MailItem(object target) : base(target) { }

        public string To
        {
            get { return (string)Get("To"); }
            set { Set("To", value); }
        }

        public string Subject
        {
            get { return (string)Get("Subject"); }
            set { Set("Subject", value); }
        }

        public string HTMLBody
        {
            get { return (string)Get("HTMLBody"); }
            set { Set("HTMLBody", value); }
        }

        public MAPIFolder SaveSentMessageFolder
        {
            get
            {
                object folder = Get("SaveSentMessageFolder");
                return folder == null ? null : new MAPIFolder(folder);
            }
            set { Set("SaveSentMessageFolder", value); }
        }

        public Attachments Attachments
        {
            get
            {
                object attachments = Get("Attachments");
                return attachments == null ? null : new Attachments(attachments);
            }
        }

        public void Send()
        {
            Call("Send");
        }
    }

    public class Attachments : OutlookObject
    {
        internal Attachments(object target) : base(target) { }

        public object Add(object Source, object Type, object Position, object DisplayName)
        {
            return Call("Add", Source, Type, Position, DisplayName);
        }
    }
}
