using UnityEngine;

/// <summary>
/// Forward-only tag scanner; its position is kept in idx between Read calls.
/// </summary>
public class XmlReaderScript {
	#region Xml Reader
	
	private string xmlString = string.Empty;
	
	public string tagName = string.Empty;
	public string content = string.Empty;
	public bool isOpeningTag;
	private int idx;
	
	public XmlReaderScript(string newXmlString) {
		xmlString = newXmlString;
	}
	/// <summary>
	/// Returns the index of the first occurence of the character specified in the string.
	/// </summary>
	/// <param name="_c">The character to search for.</param>
	/// <param name="_i">The starting index of the search.</param>
	private int IndexOf(char _c, int _i) {
		for(int index=_i; index < xmlString.Length; index++) {
			if(xmlString[index] == _c) {
				return index;
			}
		}
		return -1;
	}
	/// <summary>
	/// Reads the next tag from the XML string. After using this method you can easily access tagName, content and isOpeningTag.
	/// </summary>
	/// <returns>true if a tag has been found.</returns>
	public bool Read() {
		
		// Once idx is -1 the reader stays exhausted and every later Read returns false.
		if(idx > -1) {
			idx = xmlString.IndexOf("<", idx);
		}

		if(idx == -1) {
			return false;
		}
		
		idx++;
		int idx2 = IndexOf('>', idx);
		
		// The tag name ends at the first space or '>', whichever comes first; e.g. "<a x='1'>"
		// gives "a".
		int idx3 = IndexOf(' ', idx);
		if(idx3 == -1 || idx2 < idx3) {
			idx3 = idx2;
		}
		
		if(idx2 == -1) {
			return false;
		}
		
		tagName = xmlString.Substring(idx, idx3 - idx);
		// idx now sits on '>', so content starts one character later.
		idx = idx2;
		
		if(tagName.StartsWith("/")) {
			isOpeningTag = false;
			tagName = tagName.Remove (0, 1); // strip the leading '/' of a closing tag
		} else {
			isOpeningTag = true;
		}
		
		// Only opening tags update content; after a closing tag it still holds the earlier value.
		if(isOpeningTag == true) {
			// get the content of the current XML-element
			int contentIdx_start = idx;
			int contentIdx_end = xmlString.IndexOf("<", contentIdx_start);
			
			// An opening tag with no later '<' returns false even though tagName was already set.
			if(contentIdx_end == -1) {
				return false;
			}
			content = xmlString.Substring(contentIdx_start + 1, contentIdx_end - contentIdx_start - 1); // +1 skips the tag's closing '>'
			content = content.Trim();
		}
		return true;
	}
	
	
	/// <summary>
	/// Reads the XML as long as the closing Tag is not reached.
	/// </summary>
	/// <returns><c>true</c>, if the closing tag was not reached and new tags coud be read, false otherwise.</returns>
	/// <param name="endingTag">Name of the top element of the XML string.</param>
	public bool Read(string endingTag) {
		bool read = Read();
		if (tagName == endingTag && !isOpeningTag) {
			read = false;
		}
		return read;
	}
	
	#endregion
}
