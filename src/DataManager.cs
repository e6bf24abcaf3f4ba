/*
 * Keeps int, float, string and bool values in four static dictionaries keyed by name and persists
 * them through SaveLoadManager. Each Get first reloads all four dictionaries from the save file.
 * Each Set writes all four back, and so does a Get that stores a missing default. GetCurrentInt
 * and SetCurrentInt work on the in-memory int dictionary only, so their values reach disk only
 * when a later save writes the whole set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;
using UnityEngine;

 [System.Serializable]
public static class DataManager {

	private static Dictionary <string, int> integerValues = new Dictionary<string, int>();
	private static Dictionary <string, float> floatValues = new Dictionary<string, float>();
	private static Dictionary <string, string> stringValues = new Dictionary<string, string>();
	private static Dictionary <string, bool> booleanValues = new Dictionary<string, bool>();

	public static void SaveValues(){
		// LoadValues reads this list back by index, so the order must stay ints, floats, strings,
		// bools.
		SaveLoadManager.Save(new List<object>{
			integerValues,
			floatValues,
			stringValues,
			booleanValues
		});
	}

	public static void LoadValues(){
		SaveLoadManager.Load();
		// With no save file, the dictionaries already in memory are kept unchanged.
		if(SaveLoadManager.objectsList != null){
			integerValues = (Dictionary <string, int>) SaveLoadManager.objectsList[0];
			floatValues = (Dictionary <string, float>) SaveLoadManager.objectsList[1];
			stringValues = (Dictionary <string, string>) SaveLoadManager.objectsList[2];
			booleanValues = (Dictionary <string, bool>) SaveLoadManager.objectsList[3];
		}
	}

	# region Integers
	/// <summary>
	/// For example, GetInt("World") with no saved entry stores 0, saves, and returns 0; the next
	/// call finds that 0 in the reloaded file.
	/// </summary>
	public static int GetInt (string key, int defaultValue = 0){
		LoadValues();
		if(integerValues.ContainsKey(key)){
			return integerValues[key];
		}else{
			SetInt(key, defaultValue);
			return defaultValue;
		}

	}
	/// <summary>
	/// There is no reload here, so this returns whatever memory holds from the last load or set. A
	/// missing key is added with the default but not saved.
	/// </summary>
	public static int GetCurrentInt (string key, int defaultValue = 0){

		if(integerValues.ContainsKey(key)){
			return integerValues[key];
		}else{
			SetCurrentInt(key, defaultValue);
			return defaultValue;
		}

	}
	public static void SetInt (string key, int value){
		if(integerValues.ContainsKey(key)){
			integerValues[key] = value;
		}else{
			integerValues.Add(key, value);
		}
		SaveValues();
	}
	public static void SetCurrentInt (string key, int value){
		if(integerValues.ContainsKey(key)){
			integerValues[key] = value;
		}else{
			integerValues.Add(key, value);
		}
	}
	# endregion

	# region Floats
	public static float GetFloat (string key, float defaultValue = 0){
		LoadValues();
		if(floatValues.ContainsKey(key)){
			return floatValues[key];
		}else{
			SetFloat(key, defaultValue);
			return defaultValue;
		}

	}
	
	public static void SetFloat (string key, float value){
		if(floatValues.ContainsKey(key)){
			floatValues[key] = value;
		}else{
			floatValues.Add(key, value);
		}
		SaveValues();
	}

	# endregion

	# region Booleans

	/// <summary>
	/// Unlike the other getters, a missing bool defaults to true.
	/// </summary>
	public static bool GetBool (string key, bool defaultValue = true){
		LoadValues();
		if(booleanValues.ContainsKey(key)){
			return booleanValues[key];
		}else{
			SetBool(key, defaultValue);
			return defaultValue;
		}

	}

	public static void SetBool (string key, bool value){
		if(booleanValues.ContainsKey(key)){
			booleanValues[key] = value;
		}else{
			booleanValues.Add(key, value);
		}
		SaveValues();
	}

	# endregion

	# region strings

	public static string GetString (string key, string defaultValue = ""){
		LoadValues();
		if(stringValues.ContainsKey(key)){
			return stringValues[key];
		}else{
			SetString(key, defaultValue);
			return defaultValue;
		}

	}
	
	public static void SetString (string key, string value){
		if(stringValues.ContainsKey(key)){
			stringValues[key] = value;
		}else{
			stringValues.Add(key, value);
		}
		SaveValues();
	}

	# endregion


	/// <summary>
	/// Assigning here swaps the dictionary without saving; the next Set writes it to disk.
	/// </summary>
	public static Dictionary <string, int> IntegerValues {
		get {
			return integerValues;
		}
		set {
			integerValues = value;
		}
	}

	public static Dictionary <string, float> FloatValues {
		get {
			return floatValues;
		}
		set {
			floatValues = value;
		}
	}

	public static Dictionary <string, bool> BooleanValues {
		get {
			return booleanValues;
		}
		set {
			booleanValues = value;
		}
	}

	public static Dictionary <string, string> StringValues {
		get {
			return stringValues;
		}
		set {
			stringValues = value;
		}
	}


}
