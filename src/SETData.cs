/*
 * Keeps a list of SetData entries named by key. AddData appends without checking for duplicates,
 * and GetData returns the first entry with that name, or null.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class SETData {
	
	public List<SetData> Data;
	public SETData() {
		Data = new List<SetData>();
	}

	public virtual bool CheckName(String key) {
		return true;
	}
	
	public virtual void AddData(String key) {
		SetData data = new SetData();
		data.name = key;
		Data.Add(data);
	}
	
	public virtual SetData GetData(String key) {
		for(int i = 0; i < Data.Count;i++) {
			if(Data[i].name == key) return Data[i];
		}
		return null;
	}
}
