using System.Collections;

namespace Elrora.Shared {

  /// <summary>
  /// A collection of <see cref="SettingsBase"/> objects

  /// </summary>
  public class SettingsCollection:CollectionBase {
    /// <summary>
    /// This is assigned to every item that is added, inserted or set, so each item points back to
    /// this collection's manager.
    /// </summary>
    private SettingsManager _manager;

    /// <summary>
    /// Creates a new SettingsCollection
    /// </summary>
    public SettingsCollection() { }
    /// <summary>
    /// Creates a new SettingsCollection for the given manager
    /// </summary>
    /// <param name="manager">the manager to use</param>
    public SettingsCollection(SettingsManager manager) {
      _manager=manager;
    }

    /// <summary>
    /// Access an item at the given index in the collection
    /// </summary>
    public SettingsBase this[int index] {
      get { return List[index] as SettingsBase; }
      set {
        if (value==null)
          throw new System.ArgumentNullException("value");
        // The new item takes this collection's manager before it is stored.
        value._manager=_manager;
        List[index]=value;
      }
    }

    /// <summary>
    /// The manager for these settings
    /// </summary>
    public SettingsManager Manager {
      get { return _manager; }
    }

    /// <summary>
    /// Adds the given setting
    /// </summary>
    /// <param name="settings">the settings to add</param>
    public int Add(SettingsBase settings) {
      if (settings==null)
        throw new System.ArgumentNullException("settings");
      settings._manager=_manager;
      return List.Add(settings);
    }

    /// <summary>
    /// Adds the given array of settings
    /// </summary>
    /// <param name="settingss">the array of settings</param>
    public void AddRange(SettingsBase[] settingss) {
      // A null entry throws from Add after the earlier entries have already been added.
      foreach (SettingsBase settings in settingss) 
        Add(settings);
    }
    /// <summary>
    /// Adds all the settings in the given SettingsCollection
    /// to this collection
    /// </summary>
    /// <param name="settingss">the collection</param>
    public void AddRange(SettingsCollection settingss) {
      // The items stay in the source collection, but their manager is switched to this
      // collection's.
      foreach (SettingsBase settings in settingss) 
        Add(settings);
    }

    /// <summary>
    /// Inserts the given settings
    /// </summary>
    /// <param name="index">the index to use</param>
    /// <param name="settings">the settings to add</param>
    public void Insert(int index,SettingsBase settings) {
      if (settings==null)
        throw new System.ArgumentNullException("settings");
      settings._manager=_manager;
      List.Insert(index,settings);
    }


    /// <summary>
    /// Removes the given settings
    /// </summary>
    /// <param name="settings">the settings to remove</param>
    public void Remove(SettingsBase settings) {
      if (settings==null)
        throw new System.ArgumentNullException("settings");
      // The manager is cleared before removal, even if the item isn't in the list.
      settings._manager=null;
      List.Remove(settings);
    }

    /// <summary>
    /// Copies all the settings in the collection to the target
    /// array
    /// </summary>
    /// <param name="array">the target array</param>
    /// <param name="index">the index to start copying</param>
    public void CopyTo(SettingsBase[] array,int index) {
      List.CopyTo(array,index);
    }

    /// <summary>
    /// Gets the index of the specified settings
    /// </summary>
    /// <param name="settings">the settings</param>
    /// <returns>the index</returns>
    public int IndexOf(SettingsBase settings) {
      return List.IndexOf(settings);
    }

    /// <summary>
    /// Determines whether the specified settings are contained in the collection
    /// </summary>
    /// <param name="settings">the settings</param>
    /// <returns>true if they are contained, false otherwise</returns>
    public bool Contains(SettingsBase settings) {
      return List.Contains(settings);
    }
  }
}
