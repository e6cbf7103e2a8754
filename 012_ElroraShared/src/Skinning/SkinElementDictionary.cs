/*
 * Holds a state's elements by name and keeps each element's State in step with membership. An
 * added element with no State is attached to the owning SkinState, and a removed element attached
 * to it is cleared. Elements already belonging to another state keep it, and with the
 * parameterless constructor no State is touched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Elrora.Shared.Skinning
{
    //===========================================================================
    public class SkinElementDictionary : WithEventsDictionary<string, SkinElement>
    {
        private readonly SkinState _skinState;

        public SkinElementDictionary(SkinState state)
        {
            _skinState = state;
        }

        public SkinElementDictionary()
        { }

        public SkinState SkinState
        {
            get { return _skinState; }
        }

        protected override void OnChanged(DictionaryEventArgs<string, SkinElement> e)
        {
            base.OnChanged(e);

            if (e.Action == CollectionChangeAction.Add)
            {
                if (_skinState != null && e.Value.State == null)
                {
                    e.Value.State = _skinState;
                }
            }
            else if (e.Action == CollectionChangeAction.Remove)
            {
                if (_skinState != null && e.Value.State == _skinState)
                {
                    e.Value.State = null;
                }
            }
        }
    }
}
