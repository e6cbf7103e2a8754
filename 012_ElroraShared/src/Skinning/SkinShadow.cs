namespace Elrora.Shared.Skinning
{
    public sealed partial class Skin
    {
        /// <summary>The same as TextShadow.</summary>
        public DropShadow Shadow
        {
            get { return TextShadow; }
            set { TextShadow = value; }
        }
    }
}
