/*
 * Keeps settings as untyped objects keyed by string in a Hashtable. Reading a missing key gives
 * the caller's default, or null with the one-key indexer.
 */
using System.Collections;

namespace SOLVETRA
{
  public class SettingsClass{
    Hashtable internalList = new Hashtable();

		public SettingsClass()
		{
		}

	 public object this[string key]
        {
            get
            {
		return this[key, null];
            }
	    set
	    {
		// Assigning to a key that already exists replaces its value instead of throwing.
		internalList[key] = value;
            }
        }

         public object this[string key, object defaultValue]
        {
	    get{
		if (!internalList.ContainsKey(key)) return defaultValue;
		return internalList[key];
	    }
        }

  }
}
