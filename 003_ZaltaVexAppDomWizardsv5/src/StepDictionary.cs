/*
 * Holds a wizard's steps in a hash table keyed by string and connects each added step to the
 * owning Wizard. Add stamps the step's Wizard and Key, may make it the wizard's first step, and
 * then raises StepAdded. Remove raises StepRemoved only when an entry was actually removed. The
 * Wizard must be assigned before the first Add, since Add reads its FirstStep. StepEventArgs and
 * CancelStepEventArgs carry the affected step to handlers, and the latter also inherits a Cancel
 * flag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ZaltaVex.AppDom.v5;

namespace ZaltaVex.AppDom.Wizards.v5
{
    public class StepDictionary : DictionaryBase, IDisposable
    {
        private Wizard _wizard;

        public event StepEventHandler StepAdded;

        protected virtual void OnStepAdded(StepEventArgs e)
        {
            if (StepAdded != null)
                StepAdded(this, e);
        }

        public event StepEventHandler StepRemoved;

        protected virtual void OnStepRemoved(StepEventArgs e)
        {
            if (StepRemoved != null)
                StepRemoved(this, e);
        }

        public StepDictionary()
        {
        }

        public StepDictionary(Wizard wizard)
        {
            this.Wizard = wizard;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (WizardStep step in Values)
                {
                    step.Dispose();
                }
                Clear();
            }
        }

        public WizardStep this[string key]
        {
            get
            {
                // Yields null for a missing key; the setter writes straight to the table, so
                // unlike Add it sets neither the step's Wizard nor its Key and raises no event.
                return Dictionary[key] as WizardStep;
            }
            set
            {
                Dictionary[key] = value;
            }
        }

        public Wizard Wizard
        {
            get
            {
                return _wizard;
            }
            set
            {
                // The wizard can be assigned only once. Assigning the same wizard again is
                // allowed, but any other value, including null, throws.
                if (_wizard != null && _wizard != value)
                    throw new InvalidOperationException("The wizard has already been assigned to the dictionary.");

                _wizard = value;
            }
        }

        public void Add(string key, WizardStep step)
        {
            if (key == null)
                throw new ArgumentNullException("key");
            if (step == null)
                throw new ArgumentNullException("step");

            // Adding to the table first means a duplicate key throws before the step is changed or
            // any event fires.
            Dictionary.Add(key, step);
            step.Wizard = this.Wizard;
            step.Key = key;

            // For example, with FirstStep "" and an empty dictionary, Add("intro", s) makes
            // "intro" the first step, and a later Add leaves it alone. A non-empty FirstStep is
            // never replaced.
            if (this.Wizard.FirstStep == null || (this.Wizard.FirstStep == "" && this.Count == 1))
                this.Wizard.FirstStep = key;

            OnStepAdded(new StepEventArgs(step));
        }

        public void Add(string key, WizardStep step, string nextStep, string previousStep)
        {
            Add(key, step);
            step.NextStep = nextStep;
            step.PreviousStep = previousStep;
        }

        public void Add(string key, WizardStep step, string nextStep)
        {
            Add(key, step);
            step.NextStep = nextStep;
            // PreviousStep receives the literal "AUTO".
            step.PreviousStep = "AUTO";
        }

        public void Remove(string key)
        {
            WizardStep step = this[key];
            if (step != null)
            {
                // The step is only taken out of the table, not disposed.
                Dictionary.Remove(key);
                OnStepRemoved(new StepEventArgs(step));
            }
        }

        public void Remove(WizardStep step)
        {
            // Relies on the Key that Add wrote onto the step, and removes whatever entry is stored
            // under that key.
            string key = KeyOf(step);
            if (key != null)
                Remove(key);
        }

        public bool Contains(string key)
        {
            if (key == null) return false;
            return Dictionary.Contains(key);
        }

        public bool Contains(WizardStep step)
        {
            if (step == null) return false;
            // Searches the stored values one by one, by reference or the step's own Equals.
            return InnerHashtable.ContainsValue(step);
        }

        public string KeyOf(WizardStep step)
        {
            return step.Key;
        }

        /// <summary>
        /// Enumeration order follows the hash table, not the order of insertion.
        /// </summary>
        public ICollection Values
        {
            get
            {
                return Dictionary.Values;
            }
        }

        public ICollection Keys
        {
            get
            {
                return Dictionary.Keys;
            }
        }

    }

    public class StepEventArgs : EventArgs
    {
        WizardStep _step;

        public StepEventArgs(WizardStep step)
        {
            _step = step;
        }

        public WizardStep Step
        {
            get
            {
                return _step;
            }
        }
    }

    public class CancelStepEventArgs : System.ComponentModel.CancelEventArgs
    {
        WizardStep _step;

        public CancelStepEventArgs(WizardStep step)
        {
            _step = step;
        }

        public WizardStep Step
        {
            get { return _step; }
        }
    }

}
