using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System;
using System.IO;
using UnityEngine;

[System.Serializable]
public static  class SaveLoadManager {
	public static List<object> objectsList;

	/// <summary>
	/// Appended directly to Application.persistentDataPath, so it must begin with "/".
	/// </summary>
	private static string customPath = "/saves.ed";    // ".ed" is just an extention that can be any name. Thats why we added a custom name only that we can edit right in the script.

	// only collections of plain values may be read back from saved data
	private sealed class SaveDataBinder : SerializationBinder {
		public override Type BindToType (string assemblyName, string typeName) {
			// Any type rejected here throws, so Deserialize fails rather than building it.
			Type type = Type.GetType(typeName + ", " + assemblyName);
			if(type != null && IsAllowed(type)){
				return type;
			}
			throw new SerializationException("Unexpected type in save data: " + typeName);
		}

		private static bool IsAllowed (Type type) {
			// Arrays are judged by their element type, e.g. string[] passes.
			if(type.IsArray){
				return IsAllowed(type.GetElementType());
			}
			// object is allowed because the saved root is a List<object>.
			if(type.IsPrimitive || type == typeof(string) || type == typeof(object)){
				return true;
			}
			// Generic collections pass only from the core library's System.Collections.Generic
			// with all type arguments allowed, e.g. Dictionary<string,int>.
			if(type.Assembly != typeof(object).Assembly || type.Namespace != "System.Collections.Generic"){
				return false;
			}
			foreach(Type argument in type.GetGenericArguments()){
				if(!IsAllowed(argument)){
					return false;
				}
			}
			return true;
		}
	}

	// SAVING
	public static void Save (List<object> objectLists) {
		BinaryFormatter formatter = new BinaryFormatter();			// create a binary formatter
		// File.Create truncates an existing save.
		FileStream stream = File.Create(Application.persistentDataPath + customPath); 		// creating a file stream and it will be on Application.persistentDataPath

		formatter.Serialize(stream, objectLists); 					// the custom classes a serializable
		stream.Close();
	}

	// LOADING
	public static void Load () {
		if(File.Exists (Application.persistentDataPath + customPath)){
			BinaryFormatter formatter = new BinaryFormatter();							// create binary formatter
			formatter.Binder = new SaveDataBinder();
			FileStream stream = File.Open(Application.persistentDataPath + customPath, FileMode.Open);		// open the file stream
			
			// "as" yields null for any other root type. DataManager then keeps its in-memory
			// values.
			try {
				objectsList = formatter.Deserialize(stream) as List<object>;
			} finally {
				stream.Close();														// close the session for safety purposes
			}
		}else{
			objectsList = null;
			
		}
		
	}
	public static byte[] getByteArray (List <object> objectsList){
		BinaryFormatter formatter = new BinaryFormatter();			// create a binary formatter
		MemoryStream stream = new MemoryStream();

		formatter.Serialize(stream, objectsList); 					// the custom classes a serializable
		return stream.ToArray();

	}
	/// <summary>
	/// Bytes are copied into the stream, which is rewound because Deserialize reads from the
	/// current position.
	/// </summary>
	public static List <object> getObjectList(byte[] bytes){
		BinaryFormatter formatter  = new BinaryFormatter();
		formatter.Binder = new SaveDataBinder();
		MemoryStream stream = new MemoryStream();
		stream.Write(bytes,0,bytes.Length);
		stream.Seek(0, SeekOrigin.Begin);
		return formatter.Deserialize(stream) as List <object>;
	}
	


}
