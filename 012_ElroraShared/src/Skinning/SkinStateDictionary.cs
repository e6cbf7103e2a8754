using System.ComponentModel;

namespace Elrora.Shared.Skinning
{
    /// <summary>
    /// The states of a skin by id; an added state gets the skin as its owner.
    /// </summary>
    public class SkinStateDictionary : WithEventsDictionary<SkinStateId, SkinState>
    {
        private readonly Skin _skin;

        public SkinStateDictionary(Skin skin)
        {
            _skin = skin;
        }

        protected override void OnChanged(DictionaryEventArgs<SkinStateId, SkinState> e)
        {
            base.OnChanged(e);
            if (e.Action == CollectionChangeAction.Add)
                e.Value.Skin = _skin;
            else if (e.Action == CollectionChangeAction.Remove && e.Value.Skin == _skin)
                e.Value.Skin = null;
        }
    }
}
