/*
 * Provides lock-guarded containers for values and lists shared between threads: single int, long
 * and bool cells, and lists of image, barcode, relation, print and save records. Every member
 * locks the container itself, so calls from different threads run one at a time per container.
 * Each call holds the lock only for its own duration, so a sequence such as Count followed by
 * Get_Param is not atomic. Get_Param returns the stored reference, and that object's fields can be
 * changed outside the lock.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;

namespace HandyProcess
{
	public class IntLockPara
	{
		private int _value;
		/// <summary>
		/// Each get and set locks the cell itself, so they serialize with every other locked access
		/// on this object.
		/// </summary>
		public int Value
		{
			set { lock (this) _value = value; }
			get { lock (this) return _value; }
		}
	}

	public class LongLockPara
	{
		private long _value;
		/// <summary>
		/// A long read can tear on 32-bit processes; the lock keeps a reader from seeing half of a
		/// write.
		/// </summary>
		public long Value
		{
			set { lock (this) _value = value; }
			get { lock (this) return _value; }
		}
	}

	public class BoolLockPara
	{
		private bool _value;
		public bool Value
		{
			set { lock (this) _value = value; }
			get { lock (this) return _value; }
		}
	}

	public class IntLockList
	{
		public class Param
		{
			public int Value { get; set; }
		}

		public Param[] SortBy()
		{
			// OrderBy is stable and ToArray copies, so the result is a sorted snapshot: values 5,
			// 2, 5 give 2, 5, 5, with the two 5s in insertion order.
			lock (this) return paramList.OrderBy(x => x.Value).ToArray();
		}

		public int Count()
		{ lock (this) return paramList.Count; }

		public void Clear()
		{ lock (this) paramList.Clear(); }
		public void Add(Param info)
		{ lock (this) paramList.Add(info); }

		/// <summary>
		/// The index must lie between 0 and Count-1, or List throws ArgumentOutOfRangeException.
		/// </summary>
		public void RemoveAt(int index)
		{ lock (this) paramList.RemoveAt(index); }

		public Param Get_Param(int index)
		{ lock (this) return paramList[index]; }

		public int Get_Value(int index)
		{ lock (this) return paramList[index].Value; }

		private readonly List<Param> paramList = new List<Param>();
	}

	public class ImageLockList
	{
		public class Param
		{
			public int Index { get; set; }
			public int Group { get; set; }
			public int Value { get; set; }
			public int Result { get; set; }
			public byte[] Byte { get; set; }
			public string[] Data { get; set; }
		}
		public int Count()
		{ lock (this) return _ParamList.Count; }

		public void Clear()
		{ lock (this) _ParamList.Clear(); }

		public void Add(Param info)
		{ lock (this) _ParamList.Add(info); }

		public void RemoveAt(int index)
		{ lock (this) _ParamList.RemoveAt(index); }
		/// <summary>
		/// Matches on Index, Group and Value together and removes only the first match; if nothing
		/// matches, the list is unchanged.
		/// </summary>
		public void RemoveAt(Param para)
		{
			lock (this)
			{
				var len = _ParamList.Count;
				for (var i = 0; i < len; ++i)
				{
					if (_ParamList[i].Index == para.Index && _ParamList[i].Group == para.Group && _ParamList[i].Value == para.Value)
					{
						_ParamList.RemoveAt(i); return;
					}
				}
			}
		}

		public Param Get_Param(int index)
		{ lock (this) return _ParamList[index]; }

		/// <summary>
		/// Collects every entry with the given Index, in list order, into a new array; with no
		/// match it returns an empty array.
		/// </summary>
		public Param[] Get_Params(int index)
		{
			lock (this)
			{
				List<Param> paramList = new List<Param>();
				var len = _ParamList.Count;
				for (var i = 0; i < len; ++i)
				{
					if (_ParamList[i].Index == index) paramList.Add(_ParamList[i]);
				}
				return paramList.ToArray();
			}
		}

		/// <summary>
		/// Finds the first entry matching Index, Group and Value and copies only Result and Data
		/// onto it; Byte keeps its stored value, and with no match nothing changes.
		/// </summary>
		public void Set_Param(Param para)
		{
			lock (this)
			{
				var len = _ParamList.Count;
				for (var i = 0; i < len; ++i)
				{
					if (_ParamList[i].Index == para.Index && _ParamList[i].Group == para.Group && _ParamList[i].Value == para.Value)
					{
						_ParamList[i].Result = para.Result;
						_ParamList[i].Data = para.Data;
						return;
					}
				}
			}
		}

		private readonly List<Param> _ParamList = new List<Param>();
	}
	/// <summary>
	/// Holds records as a tree: each Param has groups, and each group has values carrying a result,
	/// bytes and data.
	/// </summary>
	public class TotalLockList
	{
		#region "数据对象"
		public class Param
		{
			public int Index { get; set; }
			/// <summary>
			/// Groups and Values start as null; the caller must assign the lists before adding to
			/// them.
			/// </summary>
			public List<GroupParam> Groups { get; set; }
		}

		public class GroupParam
		{
			public int Group { get; set; }
			public List<ValueParam> Values { get; set; }
		}

		public class ValueParam
		{
			public int Value { get; set; }
			public int Result { get; set; }
			public byte[] Byte { get; set; }
			public string[] Data { get; set; }
		}

		#endregion
		public int Count()
		{ lock (this) return _ParamList.Count; }

		public void Clear()
		{ lock (this) _ParamList.Clear(); }

		public void Add(Param info)
		{ lock (this) _ParamList.Add(info); }

		public void RemoveAt(int index)
		{ lock (this) _ParamList.RemoveAt(index); }

		public Param Get_Param(int index)
		{ lock (this) return _ParamList[index]; }

		/// <summary>
		/// Filters by Index the same way as ImageLockList.Get_Params and returns a new array.
		/// </summary>
		public Param[] Get_Params(int index)
		{
			lock (this)
			{
				List<Param> paramList = new List<Param>();
				var len = _ParamList.Count;
				for (var i = 0; i < len; ++i)
				{
					if (_ParamList[i].Index == index) paramList.Add(_ParamList[i]);
				}
				return paramList.ToArray();
			}
		}

		private readonly List<Param> _ParamList = new List<Param>();
	}

	public class ImageSaveList
	{
		public class Param
		{
			public Image ImageData { get; set; }
			public string FileName { get; set; }
			/// <summary>
			/// SaveFormat defaults to JPEG when it is not set.
			/// </summary>
			public ImageFormat SaveFormat { get; set; } = ImageFormat.Jpeg;
		}

		public int Count()
		{ lock (this) return paramList.Count; }

		public void Clear()
		{ lock (this) paramList.Clear(); }

		public void Add(Param info)
		{ lock (this) paramList.Add(info); }

		public void RemoveAt(int index)
		{ lock (this) paramList.RemoveAt(index); }

		public Param Get_Param(int index)
		{ lock (this) return paramList[index]; }

		private readonly List<Param> paramList = new List<Param>();
	}

	public class LevelLockData
	{ 
		/// <summary>
		/// Only the methods below take the lock; reading or assigning these properties directly
		/// does not.
		/// </summary>
		public List<string> SubCodes { get; set; } = new List<string>();

		public string ParentCode { get; set; } = string.Empty;

		public int Count()
		{ lock (this) return SubCodes.Count; }

		/// <summary>
		/// Resets the parent code and sub codes under a single lock, so no other locked call sees
		/// one cleared without the other.
		/// </summary>
		public void Clear()
		{ lock (this) { ParentCode = "";SubCodes.Clear(); } }
		public void AddSubCodes(string code)
		{ lock (this) SubCodes.Add(code); }

		public void SetParentCode( string code)
		{ lock (this) ParentCode = code; }
	}

	public class BarcodeLockData
	{
		public class Param
		{
			public int DeviceId { get; set; }
			public int GroupFlag { get; set; }
			public string Barcode { get; set; }
			public string Message { get; set; }
			public DateTime RecordTime { get; set; }

			/// <summary>
			/// Each Param creates its own WorkOrderModel, so OrderInfo is not shared between
			/// records unless it is reassigned.
			/// </summary>
			public WorkOrderModel OrderInfo= new WorkOrderModel();
		}

		public Param[] SortBy()
		{
			// Returns a snapshot sorted by DeviceId; records with equal DeviceId keep their
			// insertion order.
			lock (this) return paramList.OrderBy(x => x.DeviceId).ToArray();
		}

		public int Count()
		{ lock (this) return paramList.Count; }

		public void Clear()
		{ lock (this) paramList.Clear(); }
		public void Add(Param info)
		{ lock (this) paramList.Add(info); }

		public void RemoveAt(int index)
		{ lock (this) paramList.RemoveAt(index); }

		public Param Get_Param(int index)
		{ lock (this) return paramList[index]; }

		public int Get_GroupId(int index)
		{ lock (this) return paramList[index].GroupFlag; }

		public int Get_DeviceId(int index)
		{ lock (this) return paramList[index].DeviceId; }

		public string Get_Barcode(int index)
		{ lock (this) return paramList[index].Barcode; }
		/// <summary>
		/// Replaces the Barcode of the record at that index in place; the index must be in range.
		/// </summary>
		public void Set_Barcode(int index,string data)
		{ lock (this) paramList[index].Barcode = data; }

		public DateTime Get_RecordTime(int index)
		{ lock (this) return paramList[index].RecordTime; }

		private readonly List<Param> paramList = new List<Param>();
	}

	public class BarcodeLockList<T>
	{
		/// <summary>
		/// Param is generic in U, but the list stores only Param&lt;T&gt;, so the Barcode type
		/// follows the container's T.
		/// </summary>
		public class Param<U>
		{
			public int DeviceId { get; set; }
			public int GroupFlag { get; set; }
			public U Barcode { get; set; }
			public DateTime RecordTime { get; set; }

			public WorkOrderModel OrderInfo= new WorkOrderModel();
		}

		public Param<T>[] SortBy()
		{
			lock (this) return paramList.OrderBy(x => x.DeviceId).ToArray();
		}

		public int Count()
		{ lock (this) return paramList.Count; }

		public void Clear()
		{ lock (this) paramList.Clear(); }
		public void Add(Param<T> info)
		{ lock (this) paramList.Add(info); }

		public void RemoveAt(int index)
		{ lock (this) paramList.RemoveAt(index); }

		public Param<T> Get_Param(int index)
		{ lock (this) return paramList[index]; }

		public int Get_GroupId(int index)
		{ lock (this) return paramList[index].GroupFlag; }

		public int Get_DeviceId(int index)
		{ lock (this) return paramList[index].DeviceId; }

		public T Get_Barcode(int index)
		{ lock (this) return paramList[index].Barcode; }
		public void Set_Barcode(int index,T data)
		{ lock (this) paramList[index].Barcode = data; }

		public DateTime Get_RecordTime(int index)
		{ lock (this) return paramList[index].RecordTime; }

		private readonly List<Param<T>> paramList = new List<Param<T>>();
	}

	public class RelationLockList<T>
	{
		/// <summary>
		/// SubCode takes the container's type argument, while ParentCode stays a string.
		/// </summary>
		public class Param<U>
		{
			public int IndexFlag { get; set; }
			public int GroupFlag { get; set; }
			public U SubCode { get; set; }
			public string ParentCode { get; set; }
			public string Info { get; set; }
		}

		public int Count()
		{lock (this) return paramList.Count;}

		public void Clear()
		{ lock (this) paramList.Clear();}
		public void Add(Param<T> info)
		{ lock (this) paramList.Add(info);}

		public void RemoveAt(int index)
		{lock (this) paramList.RemoveAt(index);}

		public Param<T> Get_Param(int index)
		{lock (this) return paramList[index];}

		private readonly List<Param<T>> paramList =new List<Param<T>>();
	}

	public class RelationLockData
	{
		public class Param
		{
			public int TotalFlag { get; set; }
			public int IndexFlag { get; set; }
			public int GroupFlag { get; set; }
			public int GroupType { get; set; }
			public string SubCode { get; set; }
			public string ParentCode { get; set; }
			public string Info { get; set; }
			/// <summary>
			/// Details is typed object, so callers must cast it back to whatever they stored.
			/// </summary>
			public object Details { get; set; }
		}

		public int Count()
		{ lock (this) return paramList.Count; }

		public void Clear()
		{ lock (this) paramList.Clear(); }
		public void Add(Param info)
		{ lock (this) paramList.Add(info); }

		public void RemoveAt(int index)
		{ lock (this) paramList.RemoveAt(index); }

		public Param Get_Param(int index)
		{ lock (this) return paramList[index]; }

		private readonly List<Param> paramList = new List<Param>();
	}

	public class PrinterLockList
	{
		public class Param
		{
			/// <summary>
			/// This Count property belongs to each record and is separate from the container's
			/// Count method.
			/// </summary>
			public int Count { get; set; }
			public string[] Value { get; set; }
			/// <summary>
			/// KeyValues has the same dictionary type that PrinterClient.SendMethod takes.
			/// </summary>
			public Dictionary<string, string> KeyValues { get; set; }
		}

		public int Count()
		{ lock (this) return paramList.Count; }

		public void Clear()
		{ lock (this) paramList.Clear(); }
		public void Add(Param info)
		{ lock (this) paramList.Add(info); }

		public void RemoveAt(int index)
		{ lock (this) paramList.RemoveAt(index); }

		public Param Get_Param(int index)
		{ lock (this) return paramList[index]; }

		private readonly List<Param> paramList = new List<Param>();
	}

}
