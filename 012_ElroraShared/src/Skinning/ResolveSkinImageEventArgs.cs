/*
 * Carries the address of an image a skin needs. Skin.GetExternalImage sets ImageAddress and passes
 * the same instance to each ResolveImage handler.
 */
using System;
using System.Windows.Forms;

namespace Elrora.Shared.Skinning
{
    //===========================================================================
    public class ResolveSkinImageEventArgs : EventArgs
    {
        private string _imageAddress;

        public ResolveSkinImageEventArgs()
        { }

        public string ImageAddress 
        {
            get { return _imageAddress; }
            set { _imageAddress= value; }
        }
    }
}
