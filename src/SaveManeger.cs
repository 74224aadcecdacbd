/*
 * Saves the two integer lists held in objectiveLogic's static fields to XML files under
 * Application.persistentDataPath, and reads them back at Start and on resume. It writes them when
 * the app is paused and when it quits. Serializer does the file work: Load returns null when the
 * file is missing or cannot be deserialized, so each caller keeps its current list in that case.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

public class SaveManeger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		var saveObj= Serializer.Load<List<int>> ("doneObjectives");
		if(saveObj!=null)		
		objectiveLogic.doneObjs= saveObj;

		var saveConlict= Serializer.Load<List<int>> ("conflictObjectives");
		if(saveConlict!=null)
		objectiveLogic.notSelectedBecauseOfMultipleKinds= saveConlict;
	}
 
	void OnApplicationPause(bool pauseStatus) {
		// Unity passes true when the app is paused and false when it resumes, so the lists are
		// written on the way out and read back on the way in.
		if(pauseStatus)//into stop
		{
			Serializer.Save<List<int>> ("doneObjectives",objectiveLogic.doneObjs);
			Serializer.Save<List<int>> ("conflictObjectives",objectiveLogic.notSelectedBecauseOfMultipleKinds);
		}else//into resume
		{

			var saveObj = Serializer.Load<List<int>> ("doneObjectives");
			if(saveObj!=null)		
       			 objectiveLogic.doneObjs= saveObj;
	
			var saveConlict= Serializer.Load<List<int>> ("conflictObjectives");
			if(saveConlict!=null)
			objectiveLogic.notSelectedBecauseOfMultipleKinds= saveConlict;
		}
	}
	
	void OnApplicationQuit() {
		Serializer.Save<List<int>> ("doneObjectives",objectiveLogic.doneObjs);
		Serializer.Save<List<int>> ("conflictObjectives",objectiveLogic.notSelectedBecauseOfMultipleKinds);
		
	}
}



public class Serializer{
	public static T Load<T>(string filename) where T:class{
		
		if (File.Exists(Application.persistentDataPath + "/" + filename)) {
			try{
			using (Stream stream = File.OpenRead(Application.persistentDataPath + "/" + filename))
				{
						XmlSerializer formatter = new XmlSerializer(typeof(T));								
						return formatter.Deserialize (stream) as T;
					}
				}catch(System.Exception e){
				Debug.Log(e.Message);	
			}
			}
 			return null;

		}
	public static void Save<T> (string filename, T data) where T:class
	{
		// File.Create replaces any earlier file with the same name, so each save rewrites the
		// whole list.
		using (Stream stream = File.Create(Application.persistentDataPath + "/" +filename ))
		{
			XmlSerializer formatter = new XmlSerializer(typeof(T));		
			formatter.Serialize(stream,data);
		}
	}


}
