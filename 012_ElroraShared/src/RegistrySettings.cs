/*
 * Reads and writes schema-described settings in the Windows registry under the path in Source,
 * whose first segment names a hive by abbreviation and whose remaining segments are opened below
 * it. GetSetting, GetKeys and SaveSetting each resolve the hive with GetRootKey, descend Source
 * with the string-path OpenOrCreateRegistryKey, then walk the schema element chain with the
 * element-based overload. An element with a Key attribute is stored as a numbered subkey (element
 * name plus a count) that holds the key string in a value named after Key. Multi-valued settings
 * are stored as values named prefix1, prefix2 and so on, and are read back in numeric order.
 */
using System;
using System.Globalization;
using System.IO;
using System.Collections;
using Microsoft.Win32;

namespace Elrora.Shared {
  /// <summary>
  /// Stores/retrieves settings in the registry.  This class
  /// should not be used directly.  
  /// 
  /// This contains the functionality for settings done in the 
  /// registry
  /// </summary>
  /// <example>
  /// HKCU\Software\
  /// </example>
  public class RegistrySettings:SettingsBase {
    /// <summary>
    /// Creates a new RegistrySettings class.  This class should
    /// be used with the <see cref="SettingsManager"/>.
    /// </summary>
    public RegistrySettings()
    {}

    /// <summary>
    /// Determines whether this settings source is readonly
    /// </summary>
    public override bool IsReadOnly {
      // Always reports writable; the setter ignores what is assigned.
      get { return false; }
      set { }
    }
    

    /// <summary>
    /// Returns the setting corresponding to the setting described
    /// </summary>
    /// <param name="setting">the setting to retrieve</param>
    /// <param name="key">the key of the setting to retrieve</param>
    /// <returns>the retrieved setting object</returns>
    public override RetrievedSetting GetSetting(SettingsSchemaObject setting,string key) {
      // The full path is only split to check that it has a hive segment and at least one more; the
      // actual descent uses Source and the schema element chain.
      string fullPath=Source+@"\"+setting.Path;
      string[] els=fullPath.Split(new char[]{'\\','/'});
      if (els.Length<2)
        throw new SettingsException("E_SettingsIncompletePath",null,fullPath,"Registry");
      RegistryKey root=GetRootKey(els[0]);
      if (root==null)
        throw new SettingsException("E_SettingsIncompletePath",null,fullPath,"Registry");
      // Index 1 skips the hive abbreviation in Source, so "HKCU\Software\App" opens Software\App
      // below the hive; a missing key means no stored setting, so null is returned.
      using (root=OpenOrCreateRegistryKey(root,Source,1,false)) {
        if (root==null)
          return null;
        ArrayList list=new ArrayList();
        SettingsSchemaValue vals=setting as SettingsSchemaValue;
        // A value's storage key is that of the element it belongs to; an element setting is read
        // from its own key's default value.
        SettingsSchemaElement cur=(vals!=null)?vals.Element:setting as SettingsSchemaElement;
        using (RegistryKey result=OpenOrCreateRegistryKey(root,cur,key,false)) {
          if (result==null)
            return null;
          if (setting.AllowMultiple) {
            string prefix=null;
            if (vals!=null)
              prefix=vals.Name;
            // For a keyed element that allows multiples, the subkey found for this key is itself
            // the setting, so only its presence is returned, with a null value.
            if (cur.RequiresKey) {
              // if it requires a key, it's just a "empty" object so just return that
              return new RetrievedSetting(setting,key,null,this);
            }
            string[] values=result.GetValueNames();
            if (values==null || values.Length==0)
              return null;
            // sort the values
            ArrayList.Adapter(values).Sort(new SmartSortComparer(prefix));
            // now read them
            Array settings=Array.CreateInstance(setting.ValueType,values.Length);
            int j=0;
            // j counts only the values actually stored, skipping names without the prefix and
            // values that read back as null.
            foreach (string langName in values) {
              if (langName==null)
                continue;
              // skip values that don't start with the prefix
              if (!(prefix==null || langName.StartsWith(prefix)))
                continue;
              // read the value
              object value=result.GetValue(langName);
              if (value==null)
                continue;
              string strr=value.ToString();
              // String settings go through the manager's variable replacement; every other type is
              // parsed with the schema's converter.
              if (setting.ValueType==typeof(string))
                settings.SetValue(setting.Manager.ReplaceVariables(strr),j++);
              else
                settings.SetValue(setting.ConvertFromString(strr),j++);
            }
            // When names were skipped, the array is trimmed to the j filled slots, e.g. five value
            // names with two lacking the prefix give an array of three.
            if (j!=settings.Length) {
              // need to clean them up
              Array result2=Array.CreateInstance(setting.ValueType,j);
              Array.Copy(settings,result2,j);
              settings=result2;
            }
            return new RetrievedSetting(setting,key,settings,this);
          }

          // For a value setting the last path segment without its leading '@' names the registry
          // value, e.g. "@Color" reads "Color"; for an element, null reads the key's default
          // value.
          object objSetting=result.GetValue(
            (setting is SettingsSchemaValue)?els[els.Length-1].Substring(1):null
            );
          if (objSetting!=null) 
            return new RetrievedSetting(setting,key,setting.ConvertFromString(objSetting.ToString()),this);
          return null;
        }
      }
    }

    /// <summary>
    /// Get all the keys for a given setting
    /// </summary>
    /// <param name="setting">the setting to get keys for</param>
    /// <returns>the keys</returns>
    public override string[] GetKeys(SettingsSchemaObject setting) {
      // Only elements have keys; a value setting yields null.
      SettingsSchemaElement element=setting as SettingsSchemaElement;
      if (element==null)
        return null;

      // split up the directories
      string fullPath=Source+@"\"+setting.Path;
      string[] els=fullPath.Split(new char[]{'\\','/'});
      if (els.Length<2)
        throw new SettingsException("E_SettingsIncompletePath",null,fullPath,"Registry");
      RegistryKey root=GetRootKey(els[0]);
      if (root==null)
        throw new SettingsException("E_SettingsIncompletePath",null,fullPath,"Registry");
      using (root=OpenOrCreateRegistryKey(root,Source,1,false)) {
        if (root==null)
          return null;
        ArrayList list=new ArrayList();
        // Keyed subkeys live under the parent element's key, or directly under the Source key for
        // a top-level element.
        using (RegistryKey parent=(element.ParentElement==null)?
          root:OpenOrCreateRegistryKey(root,element.ParentElement, null,false)) {
          if (parent==null)
            return null;

          string[] names=parent.GetSubKeyNames();
          foreach (string subkey in names) {
            // Any subkey whose name begins with the element name counts as an instance, and its
            // key is read from the value named by element.Key; subkeys without that value are
            // skipped.
            if (!subkey.StartsWith(element.Name))
              continue;
            using (RegistryKey result=parent.OpenSubKey(subkey,false)) {
              string key=result.GetValue(element.Key) as string;
              if (key!=null)
                list.Add(key);
            }
          }
          // No keys found gives null rather than an empty array.
          if (list.Count>0)
            return (list.ToArray(typeof(string)) as string[]);
        }
        return null;
      }
    }

    /// <summary>
    /// Updates the specified existing retrieved setting with the latest data
    /// </summary>
    /// <param name="setting">the existing retrieved setting </param>
    /// <returns>the updated retrieved setting</returns>
    public override RetrievedSetting RecheckSetting(RetrievedSetting setting) {
      if (setting==null)
        return null;
      // Rechecking is a fresh read with the same schema object and key, so the result reflects the
      // registry's current contents.
      return GetSetting(setting.SchemaObject,setting.Key);
    }

    #region internal helpers
    // ------------ internals ---------------
    internal static RegistryKey GetRootKey(string hk) {
      // The hive is matched case-insensitively by abbreviation; any other text gives null, which
      // callers turn into a SettingsException.
      switch (hk.ToLower(CultureInfo.InvariantCulture)) {
        case "hklm": return Registry.LocalMachine;
        case "hkcu": return Registry.CurrentUser;
        case "hkcr": return Registry.ClassesRoot;
        case "hkcc": return Registry.CurrentConfig;
        case "hkdd": return Registry.DynData;
        case "hkpd": return Registry.PerformanceData;
        default: return null;
      }
    }
    /// <summary>
    /// Opens the key for rootElement by walking its element chain from the top, optionally creating
    /// missing keys, and reports through keyName the subkey name used at the last step.
    /// </summary>
    internal static RegistryKey OpenOrCreateRegistryKey(RegistryKey root,
                                                        SettingsSchemaElement rootElement,
                                                        string key,bool createIfDoesntExist,out string keyName) {
      // get the list of nodes back up
      ArrayList list=new ArrayList();
      for (SettingsSchemaElement element=rootElement;element!=null;element=element.ParentElement) {
        list.Add(element);
      }

      RegistryKey result;
      RegistryKey curRoot=root;
      keyName=null;

      // go in reverse order
      for (int i=list.Count-1;i>=0;i--) {
        SettingsSchemaElement cur=list[i] as SettingsSchemaElement;

        // A keyed element is found by scanning subkeys that begin with its name and comparing the
        // stored key value with key.
        if (cur.Key!=null) {
          string[] names=curRoot.GetSubKeyNames();
          RegistryKey temp=null;
          int count=0;
          if (names!=null && names.Length>0) {
            foreach (string subkey in names) {
              if (!subkey.StartsWith(cur.Name))
                continue;
              count++;
              temp=curRoot.OpenSubKey(subkey,createIfDoesntExist);
              string thisKey=temp.GetValue(cur.Key) as string;
              if (thisKey==null ||
                  thisKey!=key) {
                // close this subkey
                temp.Close();
                temp=null;
              }
              else {
                keyName=subkey;
                break;
              }
            }
          }
          result=temp;
          if (result==null) {
            if (createIfDoesntExist) {
              // The new subkey is numbered by how many subkeys with that name prefix were seen,
              // e.g. "Item0" and "Item1" give "Item2", and the key string is stored in it.
              keyName=cur.Name+count.ToString();
              result=curRoot.CreateSubKey(keyName);
              result.SetValue(cur.Key,key);
            }
          }
        }
        else {
          result=curRoot.OpenSubKey(cur.Name,createIfDoesntExist);
          keyName=cur.Name;
          if (result==null) {
            if (createIfDoesntExist)
              result=curRoot.CreateSubKey(cur.Name);
          }
        }
        // Every intermediate key opened here is closed once its child is open, but the caller's
        // root key is left open for the caller.
        if (curRoot!=root)
          curRoot.Close();
        curRoot=result;
        // A missing step when not creating ends the walk with null.
        if (curRoot==null)
          return null;
      }
      
      return curRoot;
    }
    internal static RegistryKey OpenOrCreateRegistryKey(RegistryKey root,
                                                        SettingsSchemaElement rootElement,
                                                        string key,bool createIfDoesntExist) {
      string keyName;
      return OpenOrCreateRegistryKey(root,rootElement,key,createIfDoesntExist,out keyName);
    }

    /// <summary>
    /// Skips the first index path segments, then opens or creates each later segment in turn; a
    /// path with no segment past index returns the given key unchanged.
    /// </summary>
    internal static RegistryKey OpenOrCreateRegistryKey(
      RegistryKey key,
      string path,
      int index,
      bool createIfDoesntExist) {
      RegistryKey stack=key;
      RegistryKey result=null;
      string[] elements=path.Split('\\');
      foreach (string element in elements) {
        if (index--<=0) {
          result=stack.OpenSubKey(element,createIfDoesntExist);
          if (result==null) {
            if (createIfDoesntExist)
              result=stack.CreateSubKey(element);
          }
          // Unlike the element walk, this closes the key it steps past, including the key passed
          // in.
          stack.Close();
          stack=result;
          if (stack==null)
            return null;
        }
      }
      return stack;
    }
    internal static RegistryKey OpenOrCreateRegistryKey(
      RegistryKey key,
      string[] subkeys,
      int start,
      int count,
      bool createIfDoesntExist) {
      RegistryKey stack=key;
      RegistryKey result=null;
      // Opens subkeys[start] through subkeys[start+count-1] in turn, closing each key it leaves,
      // including the one passed in.
      for (int i=start;i<start+count;i++) {
        string element=subkeys[i];
        result=stack.OpenSubKey(element,createIfDoesntExist);
        if (result==null) {
          if (createIfDoesntExist)
            result=stack.CreateSubKey(element);

        }
        stack.Close();
        stack=result;
        if (stack==null)
          return null;
      }
      return stack;
    }
    #endregion

    /// <summary>
    /// Saves the setting to the registry
    /// </summary>
    /// <param name="setting">the schema</param>
    /// <param name="key">the key to save</param>
    /// <param name="existingSetting">the existing setting for this item</param>
    /// <param name="value">the value to save</param>
    /// <param name="throwOnError">whether to throw on an error</param>
    /// <returns>true if the operation succeeded, false otherwise</returns>
    public override bool SaveSetting(SettingsSchemaObject setting,
                                     string key,
                                     RetrievedSetting existingSetting,object value,
                                     bool throwOnError) {
      string fullPath=Source+@"\"+setting.Path;
      string[] els=fullPath.Split(new char[]{'\\','/'});
      // Path errors are thrown before the try block, so they surface even when throwOnError is
      // false.
      if (els.Length<2)
        throw new SettingsException("E_SettingsIncompletePath",null,fullPath,"Registry");
      RegistryKey root=GetRootKey(els[0]);
      if (root==null)
        throw new SettingsException("E_SettingsIncompletePath",null,fullPath,"Registry");
      try {
        // Saving creates any missing keys along Source.
        using (root=OpenOrCreateRegistryKey(root,Source,1,true)) {
          if (root==null)
            return false;


          SettingsSchemaValue vals=setting as SettingsSchemaValue;
          SettingsSchemaElement cur=(vals!=null)?vals.Element:setting as SettingsSchemaElement;


          if (setting.AllowMultiple) {
            string prefix=null;
            if (vals!=null)
              prefix=vals.Name;
            // For a keyed multiple element the subkey is the whole setting: a null value deletes
            // it and its tree, anything else makes sure it exists.
            if (cur.RequiresKey) {
              // it's empty, so just create/delete this element and return
              if (value==null) {
                // delete it
                string keyName;
                // The lookup is only used to learn the numbered subkey name and whether it exists;
                // the delete is then made on the parent key.
                using (RegistryKey trash=OpenOrCreateRegistryKey(root,cur,key,false,out keyName)) {
                  if (trash!=null) {
                    if (cur.ParentElement!=null) {
                      using (RegistryKey result=OpenOrCreateRegistryKey(root,cur.ParentElement,key,true))
                        result.DeleteSubKeyTree(keyName);
                    }
                    else
                      root.DeleteSubKeyTree(keyName);
                  }
                }
                return true;
              }
              // create it
              using(RegistryKey result=OpenOrCreateRegistryKey(root,cur,key,true)) {
              }
              return true;
            }
            // Existing values with the prefix are removed first so a shorter list leaves no stale
            // trailing entries.
            using (RegistryKey result=OpenOrCreateRegistryKey(root,cur,key,true)) {
              if (result==null)
                return false;

              // remove the existing values with this prefix
              foreach (string str in result.GetValueNames()) {
                if (!(prefix==null || str.StartsWith(prefix)))
                  continue;


                result.DeleteValue(str);
              }
              // Array items are written as prefix1, prefix2 and so on, matching the numeric order
              // GetSetting reads back; a single non-array value becomes prefix1.
              if (value is Array) {
                int i=1;
                foreach (object val in (Array)value)
                  result.SetValue(prefix+(i++).ToString(),setting.ConvertToString(val));
              }
              else 
                result.SetValue(prefix+"1",setting.ConvertToString(value));
              return true;
            }
          }

          using (RegistryKey result=OpenOrCreateRegistryKey(root,cur,key,true)) {
            if (result==null)
              return false;
            object val=setting.ConvertToString(value);
            // A value whose string form is null is deleted when it is a named value; for an
            // element's default value nothing is written.
            if (val==null) {
              if (vals!=null)
                result.DeleteValue(vals.Name,false);
            }
            else
              result.SetValue(vals==null?null:vals.Name,setting.ConvertToString(value));
            return true;
          }
        }
      } catch {
        // Any registry or conversion failure inside the try is rethrown or turned into false,
        // according to throwOnError.
        if (throwOnError)
          throw;
        return false;
      }
    }

  }
}
