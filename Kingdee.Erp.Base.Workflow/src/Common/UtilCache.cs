using System;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.Remoting.Contexts;
using System.Runtime.Remoting.Messaging;
using System.Web;
using System.Configuration;

namespace Kingdee.Erp.Base.Workflow.Common
{
	/// <summary>
	/// <p>Title: UtilCache</p>
	/// </summary>	
	public class UtilCache : IEnumerable
	{
		/// <summary>
		/// Process-wide registry of every instance by its unique name. Entries are never removed
		/// from it.
		/// </summary>
		private static Hashtable _utilCacheTable = new Hashtable();
		private static Hashtable _defaultIndices = new Hashtable();

		private string _name;
		private long _hitCount;
		private long _missCount;
		private long _maxSize;
		/// <summary>
		/// The most recently used key sits at index 0. This list is only kept when _maxSize is
		/// greater than zero.
		/// </summary>
		private ArrayList _keyLRUList = new ArrayList();
		private Hashtable _valueTable = new Hashtable();
		private Hashtable _expireTable = new Hashtable();

		private TimeSpan _expire = TimeSpan.Zero;

		public UtilCache(string cacheName, long maxSize, TimeSpan expireTime)
		{
			_maxSize = maxSize;
			_expire = expireTime;
			// Config values, when present and parseable, override the arguments passed in.
			SetPropertiesParams(cacheName);
			// The first cache with a name gets no suffix, the second gets "2", the third "3". This
			// keeps names unique for the Hashtable.Add below, which throws on duplicates.
			_name = cacheName + GetNextDefaultIndex(cacheName);
			_utilCacheTable.Add(_name, this);
		}

		public UtilCache(string cacheName, TimeSpan expireTime) : this(cacheName, 0, expireTime) {}

		/** Returns the UtilCache table */
		public static Hashtable UtilCacheTable
		{
			get { return _utilCacheTable; }
		}

		/** Returns the expire Table */
		public Hashtable ExpireTable
		{
			get { return _expireTable; }
		}

		/** Returns the Keys (iterator) for this cache */
		public ICollection Keys
		{
			get { return _maxSize > 0 ? (ICollection)_keyLRUList : _valueTable.Keys; }
		}

		/** Returns the Values (iterator) for this cache */
		public ICollection Values
		{
			get { return _valueTable.Values; }
		}
	
		/** Returns the name of this cache */
		public string Name
		{
			get { return _name; }
		}

		/** Returns the expireTime of this cache */
		public TimeSpan ExpireTime
		{
			get { return _expire; }
			set { _expire = value; }
		}

		/** Returns the hitCount of this cache */
		public long HitCount
		{
			get { return _hitCount; }
			set { _hitCount = value;}
		}

		/** Returns the missCount of this cache */
		public long MissCount
		{
			get { return _missCount; }
			set { _missCount = value; }
		}

		/** Returns _maxSize of this cache */
		public long MaxSize
		{
			get { return _maxSize; }
			set { _maxSize = value; }
		}

		/** Returns the size of the Map.
		 * @return int The size of the element Map
		 */
		public int Count
		{
			get{ return _valueTable.Count;}
		}

		/** Get the value of a element. 
		 *
		 * @param key The key of the element
		 *
		 * @return <code>Object</code> The specified value
		 */
		public object this[object key]
		{
			get
			{
				if (key == null) 
				{
					_missCount ++;
					return null;
				}
				// Expired entries are dropped on read, so the lookup below misses.
				if (HasExpired(key)) 
				{
					Remove(key);
				}
				object value = _valueTable[key];
				// A stored null value counts as a miss.
				if (value != null) 
				{
					_hitCount ++;
					if (_maxSize > 0) 
					{
						_keyLRUList.Remove(key);
						_keyLRUList.Insert(0, key);
					}
					return value;
				} 
				else 
				{
					_missCount ++;
					return null;
				}  
			}
		}

		/** Determines if a key has expired.
		 * @param key The key in question.
		 */
		public bool HasExpired(object key)
		{
			// A zero expire time means entries never expire.
			if (_expire == TimeSpan.Zero) return false;
			if (key == null) return false;

			object addedTime = _expireTable[key];
			// While expiry is on, a key without a timestamp counts as expired. This includes keys
			// never added.
			if (addedTime == null) 
			{
				return true;
			}
			DateTime now = DateTime.Now;
			// Example: an entry added at time t with a 300-second expiry counts as expired once
			// now passes t + 300 s.
			if (((DateTime)addedTime).Add(_expire) < now) 
			{
				return true;
			}
			return false;
		}

		/** Add a element each instance. If the same keys already exists 
		 * then keep the Element value.
		 * 
		 * @param key The key of the element
		 * @param value The value of the element
		 */
		public void Add(object key, object value)
		{
			if (key == null) return;

			if (_maxSize > 0)
			{
				// An existing key keeps its old value but moves to the front.
				if (_valueTable.ContainsKey(key))
				{
					_keyLRUList.Remove(key);
					_keyLRUList.Insert(0, key);
				}
				else
				{
					_keyLRUList.Insert(0, key);
				}
			}

			if(!_valueTable.ContainsKey(key))
				_valueTable.Add(key, value);
			
			// The timestamp is only set on first add, so adding the key again does not extend its
			// lifetime.
			if(!_expireTable.ContainsKey(key) && _expire != TimeSpan.Zero)
				_expireTable.Add(key, DateTime.Now);
			
			// Going one entry over the limit evicts the tail of the list, which is the least
			// recently used key.
			if (_maxSize != 0 && _valueTable.Count > _maxSize)
			{
				object rmKey = _keyLRUList[_keyLRUList.Count-1];
				Remove(rmKey);
			}
		}

		/** Remove a element value of this instance and counter stats
		 * if there is no such element then nothing done.
		 * 
		 * @param key The key of the element to remove
		 */
		public object Remove(object key)
		{
			if (key != null && _valueTable.ContainsKey(key))
			{
				object removedValue = _valueTable[key];
				_valueTable.Remove(key);
				_expireTable.Remove(key);
				_keyLRUList.Remove(key);
				return removedValue;
			} 
			else 
			{
				// Removing a null or missing key also counts as a miss.
				_missCount ++;
				return null;
			}  
		}

		/** Clear valueTable & expireTable.  
		 */
		public void Clear()
		{
			_valueTable.Clear();
			_expireTable.Clear();
			_keyLRUList.Clear();
			ClearCounters();
		}

		/** Determines if a key exists in this cache or not.
		 * 
		 * @param key The key in question.
		 */
		public bool ContainsKey(Object key)
		{
			if (HasExpired(key))
			{
				Remove(key);
			}
			return _valueTable.ContainsKey(key);
		}

		/** Clears all expired entries of this cache */
		public void ClearExpired()
		{
			// Keys are copied first because Remove changes the table during the loop.
			foreach (object key in new ArrayList(_valueTable.Keys))
			{
				if(HasExpired(key))
				{
					Remove(key);
				}
			}
		}

		/** Clears all expired entries on all caches */
		public static void ClearExpiredFromAllCaches()
		{
			UtilCache utilCache;
			foreach (DictionaryEntry de in _utilCacheTable)
			{
				utilCache = (UtilCache)de.Value;
				utilCache.ClearExpired();
			}
		}

		/** Clears all counters Of this instance */
		public void ClearCounters()
		{
			_hitCount = 0;
			_missCount = 0;
		}

		/** Get a default index with method GetNextDefaultIndex
		 * 
		 * @param cacheName The key in defaultIndices
		 * 
		 * @return string index
		 */
		private string GetNextDefaultIndex(string cacheName)
		{
			object index = _defaultIndices[cacheName];
			if(index == null) 
			{
				_defaultIndices.Add(cacheName, 1);
				return "";
			}
			_defaultIndices[cacheName] = (int)index + 1;
			return ((int)index + 1).ToString();
		}

		/** Set _maxSize and _expireTime
		 * 
		 * @param cacheName The key in configuration file
		 */
		private void SetPropertiesParams(string cacheName)
		{
            NameValueCollection cache = (NameValueCollection)ConfigurationSettings.GetConfig("cache");
			if(cache != null)
			{
				string strValue;
				long longValue;

				try {
					// Keys are "<cacheName>.maxSize" and "<cacheName>.expireTime" (in seconds) in
					// the "cache" section. A missing or unparseable value leaves the earlier value
					// in place.
					strValue = cache[cacheName + ".maxSize"];
					longValue = Int64.Parse(strValue);
					_maxSize = longValue;
				}catch(Exception){}
				
				try {
					strValue = cache[cacheName + ".expireTime"]; 
					longValue = Int64.Parse(strValue);
					_expire = TimeSpan.FromSeconds(longValue);
				}catch(Exception){}
			}
		}

		#region IEnumerable 成员

		/// <summary>
		/// Yields DictionaryEntry pairs, ignoring expiry and LRU order.
		/// </summary>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return _valueTable.GetEnumerator();
		}

		#endregion
	}
}
