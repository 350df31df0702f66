/*
 * Loads a text resource and fills two global int arrays from the comma-separated content of
 * "Strips" and "Tiles" tags. A missing resource leaves both arrays unchanged, and a repeated tag
 * overwrites the earlier array.
 */
using System;
using UnityEngine;

public class ReadXmlData {
	
	public static void LoadMyData(string levePath)
	{
		TextAsset txtRead = (TextAsset)Resources.Load(levePath);
		
		if (txtRead != null) {
			
			XmlReaderScript reader = new XmlReaderScript(txtRead.text); //creates the reader
			
			while (reader.Read()) {
				if(reader.isOpeningTag)
				{
					if(reader.tagName == "Strips")
					{
						string str = reader.content;
						// For example, "4,0,2" becomes [4,0,2], while an empty entry such as a
						// trailing comma makes int.Parse throw.
						string[] arrayStr1 = str.Split (',');
						Global.tracksPlacementArray =new int[arrayStr1.Length];
						for(int i =0;i<arrayStr1.Length;i++)
						{
							Global.tracksPlacementArray[i] = int.Parse(arrayStr1[i]);
						}
						
					} else if (reader.tagName == "Tiles") {
						
						string str = reader.content;
						string[] arrayStr1 = str.Split (',');
						Global.obstaclesPlacementArray =new int[arrayStr1.Length];
						for(int i =0;i<arrayStr1.Length;i++)
						{
							Global.obstaclesPlacementArray[i] = int.Parse(arrayStr1[i]);
						}
					}
				}
			}
		}
		
	}
}
