using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
/// <summary>
/// 禁止输入表情
/// </summary>
public class NameCheck : MonoBehaviour {
   public  GameObject InputFieldstext= null;
    private string strText;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // Runs every frame, so surrogate characters are stripped again after each edit, including
        // pasted text.
        strText= GetComponent<InputField>().text;//获取该物体上的文本  
        // \p{Cs} matches UTF-16 surrogate halves, so any character outside the Basic Multilingual
        // Plane is removed, emoji among them.
        string strNewText = Regex.Replace (strText, @"\p{Cs}", "");
        GetComponent<InputField>().text = strNewText; //重新赋值文本  
    }
}
