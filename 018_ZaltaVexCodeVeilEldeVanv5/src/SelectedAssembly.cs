using System;
using Mono.Cecil;
using System.Windows.Forms;
using Elrora.Shared;
using ZaltaVex.CodeVeil.EldeVan.v5.Assets;

namespace ZaltaVex.CodeVeil.EldeVan.v5
{
    /// <summary>
    /// A grid row item. Each property change raises Changed with that property's key.
    /// </summary>
    public class SelectedAssembly : IDataChange
    {
		public static Version Zero = new Version(0, 0, 0, 0);
        private bool ExactVersionFlag;
        private bool SelectedFlag;
        public bool Selected
        {
            get { return SelectedFlag; }
            set
            {
                // Assigning the current value raises nothing.
                if (SelectedFlag == value) return;
                SelectedFlag = value;
                OnChanged(AppResources.ay);
            }
        }
        public String Name
        {
            // Name and Version read through AssemblyName, so AssemblyName must be set first.
            get { return AssemblyName.Name; }
        }
        public Version Version
        {
            get { return AssemblyName.Version; }
        }

        public bool ExactVersion
        {
            get { return ExactVersionFlag; }
            set
            {
                if (ExactVersionFlag == value) return;
                ExactVersionFlag = value;
                OnChanged(AppResources.az);
            }
        }
        private AssemblyNameReference AssemblyNameReference;

        public AssemblyNameReference AssemblyName
        {
            get { return AssemblyNameReference; }
            set
            {
                if (AssemblyNameReference == value) return;
                AssemblyNameReference = value;
				ExactVersionFlag = value != null && value.Version != null && value.Version != Zero;
                OnChanged(AppResources.be);
            }
        }
        public object RealObject
        {
            get{return this;}
        }
        public bool IsReadOnly
        {
            get { return false; }
        }
        public event DataChangeEventHandler Changed;

        private void OnChanged(string Property)
        {
            if (Changed == null) return;
            Changed(this, new DataChangeEventArgs(Property, this));
        }
        public void MakeReadOnly()
        {
            throw new NotSupportedException();
        }
    }
}
