/*
 * ChangeRecord pairs a resolved target (an object, an optional key or index, and a PropertyInfo)
 * with the ChangeInstruction to perform there. ApplyChange writes the value into a list, a
 * dictionary or a plain property. It returns null on success, or an error code or exception
 * message. CompareToTemplate reads the same location in this record and in another record, and
 * reports whether the two hold equal values. Both methods branch the same way on KeyOrIndex: a
 * string key or an int other than -1 addresses one element, and anything else addresses the
 * collection or property as a whole.
 */
using System;
using Microsoft.Win32;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Web.UI.WebControls;
using System.Collections.Specialized;
using System.Collections.Generic;

using ZaltaVex.Licensing.v5;
using ZaltaVex.AppDom.v5;

using Infragistics.Win;

namespace ZaltaVex.Licensing.EldeVan.v5
{
	public partial class SimpleLicenseEditorControl : BaseEditorControl
	{	
		private static readonly char[] _propertyDeliminator = new char[] { '.', '[' };

		private struct ChangeRecord
		{
			/// <summary>
			/// Default leaves Valid false and every reference null, while the constructor sets
			/// Valid true, so Valid tells a resolved record from this sentinel.
			/// </summary>
			public static readonly ChangeRecord Invalid = default(ChangeRecord);

			public object Obj;
			public object KeyOrIndex;
			public ChangeInstruction Instruction;
			public PropertyInfo Property;
			public object Root;
			public bool Valid;
			/// <summary>
			/// Used only by ApplyChange, to build the editor-state key for limits.
			/// </summary>
			private LicenseDocument Document;

			public ChangeRecord(object root, object obj, object keyOrIndex, ChangeInstruction instruction, PropertyInfo property, LicenseDocument document)
			{
				Root = root;
				Obj = obj;
				KeyOrIndex = keyOrIndex;
				Instruction = instruction;
				Property = property;
				Valid = true;
				Document = document;
			}

			/// <summary>
			/// Every exception inside the try is caught and its message returned in place of a
			/// code, so callers only ever receive a string or null.
			/// </summary>
			public string ApplyChange()
			{
				try
				{
					// Obj is tested as an IList first; it is treated as a dictionary only when it
					// is not a list.
					IList list = Obj as IList;
					IDictionary dict = null;
					if (list == null) dict = Obj as IDictionary;

					object value = Instruction.Value;

                    // The copy is made only for a Limit whose license is not a template, and never
                    // for Remove, so the Remove calls below look up the value that was given.
                    if(value != null && value is ICloneable && Instruction.CollectionInstruction != CollectionInstruction.Remove && value is Limit && !((Limit)value).License.IsTemplate)
                        value = ((ICloneable)value).Clone();	// #115: should always copy values so we don't make the template reflect the state of the actual license

					// Example: KeyOrIndex "Foo" or 3 takes this keyed branch, while -1 or null
					// falls to the whole-collection branch below.
					if (KeyOrIndex is string || (KeyOrIndex is int && (int)KeyOrIndex != -1))
					{
						if (dict == null && list == null) return "E_InvalidInstructionPath";

						switch (Instruction.CollectionInstruction)
						{
							case CollectionInstruction.Add:
								// Keyed Add is accepted only for dictionaries; a list returns the
								// path error.
								if (dict != null) dict.Add(KeyOrIndex, value);
								else return "E_InvalidInstructionPath";
								break;
							case CollectionInstruction.Remove:
								if (dict != null) dict.Remove(KeyOrIndex);
								else if(list != null)
								{
									// For a list, the element at the index is read through the
									// indexer property and then removed by value, which goes
									// through the list's own Remove matching.
									PropertyInfo item = GetItemProperty(Obj, KeyOrIndex);
									if(item == null) return "E_InvalidInstructionPath";

									object obj = item.GetValue(Obj, new object[] { KeyOrIndex });
									list.Remove(obj);
								}
								else return "E_InvalidInstructionPath";
								break;
							case CollectionInstruction.Set:
                                // Set writes through Property with KeyOrIndex as the indexer
                                // argument, so Property must be an indexer that takes that key
                                // type.
                                this.Property.SetValue(Obj, value, new object[] { KeyOrIndex });
								break;
							default:
								// Clear and NoAction have no meaning for a single element, so they
								// are rejected here.
								return "E_InvalidInstructionPath";
						}
					}
					else
					{
						switch (Instruction.CollectionInstruction)
						{
							case CollectionInstruction.Add:
								if (list != null) list.Add(value);
								else dict.Add(KeyOrIndex, value);
								break;
							case CollectionInstruction.Remove:
								if (list != null) list.Remove(value);
								else dict.Remove(value);
								break;
							case CollectionInstruction.Clear:
								if (list != null) list.Clear();
								else dict.Clear();
								break;
							case CollectionInstruction.NoAction:
								// NoAction is a plain property write with no index arguments.
								Property.SetValue(Obj, value, null);
								break;
						}
					}

					// The id is stored under a key made from Instruction.Value, which is the
					// uncopied value, while LimitId is read from the value actually applied.
					if(value is Limit) // add the limit id to the editor state so later we can catch enumerations in order to associate values
                    {
                        Limit limit = value as Limit;
                        if(!limit.License.IsTemplate) // #138
    						((StringDictionary)limit.License.EditorState)[Document.MakeTemplateKey(Instruction.Value as Limit)] = limit.LimitId;
                    }
				}
				catch (Exception ex) { return ex.Message; }

				return null;
			}

			/// <summary>
			/// Returns true when this record's location matches the other record's.
			/// IgnoreDifferences forces true, and any exception yields false.
			/// </summary>
			public bool CompareToTemplate(ChangeRecord record)
			{
				try
				{
					if (Instruction.IgnoreDifferences) return true;

					IList list = Obj as IList;
					IDictionary dict = null;
					if (list == null) dict = Obj as IDictionary;
					object thisValue, thatValue;

					IList otherList = record.Obj as IList;
					IDictionary otherDict = null;
					if (otherList == null) otherDict = record.Obj as IDictionary;

					// Both targets must be lists, or both dictionaries, or neither; a mismatch
					// counts as different.
					if ((otherList != null && list == null) || (list != null && otherList == null)) return false;
					if ((otherDict != null && dict == null) || (dict != null && otherDict == null)) return false;

					if (KeyOrIndex is string || (KeyOrIndex is int && (int)KeyOrIndex != -1))
					{
						switch (Instruction.CollectionInstruction)
						{
							case CollectionInstruction.Add:
							case CollectionInstruction.Remove:
							case CollectionInstruction.Set:
								if (dict != null)
								{
									// Key presence must agree before the two values are read.
									if (dict.Contains(KeyOrIndex) != otherDict.Contains(KeyOrIndex)) return false;
									thisValue = dict[KeyOrIndex];
									thatValue = otherDict[KeyOrIndex];
								}
								else if (list != null)
								{
									// The indexer is looked up on this Obj and then used on both
									// lists, so the other list must expose the same indexer.
									PropertyInfo item = GetItemProperty(Obj, KeyOrIndex);
									if(item == null) return false;

									thisValue = item.GetValue(list, new object[] { KeyOrIndex });
									thatValue = item.GetValue(otherList, new object[] { KeyOrIndex });
								}
								else return false;
								break;
							default:
								return false;
						}
					}
					else
					{
						switch (Instruction.CollectionInstruction)
						{
							case CollectionInstruction.Add:
							case CollectionInstruction.Remove:
								// For lists, Add and Remove match when both lists agree on
								// containing the instruction's value.
								if (list != null) return list.Contains(Instruction.Value) == otherList.Contains(Instruction.Value);
								if (dict.Contains(KeyOrIndex) == otherDict.Contains(KeyOrIndex))
								{
									thisValue = dict[KeyOrIndex];
									thatValue = otherDict[KeyOrIndex];
								}
								else return false;
								break;
							case CollectionInstruction.Clear:
								// Clear always counts as matching the template.
								return true;
							case CollectionInstruction.NoAction:
								// Each side is read through its own record's Property and Obj.
								thisValue = Property.GetValue(Obj, null);
								thatValue = record.Property.GetValue(record.Obj, null);
								break;
							default:
								return false;
						}
					}

					// Ordering comparison is tried from either side before falling back to Equals.
					// Example: thisValue null and thatValue 5 uses 5.CompareTo(null), which is
					// nonzero, so the result is false.
					if (thisValue is IComparable) return (((IComparable)thisValue).CompareTo(thatValue) == 0);
					if (thatValue is IComparable) return (((IComparable)thatValue).CompareTo(thisValue) == 0);
					return Object.Equals(thisValue, thatValue);
				}
				catch { return false; }
			}
		}
	}
}
