/*
 * Shows tutorial pages by ID and word-wraps the localized text while keeping colour rich-text tags
 * whole across line breaks. The user can page between 0 and the highest ID reached. SetTutor
 * records the page, builds the text and colours the arrow buttons. Once Close has run, SetTutor
 * does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorUI : MonoBehaviour {
	public Text TutorText;
	public int ID;
	int availableID;
	public Button leftB;
	public Button rightB;
	public bool ManualClose;
	public GameObject Warning;
	public void SetTutor(int iD){
		if(ManualClose){
			return;
		}
		// Line width in characters: 40 for language 0, where a break waits for the next space, and
		// 20 for other languages, which break at any character.
		int spacing=40;
		if(AF.LanguageSetting!=0){//if intel the string should not broken
			spacing=20;
		}else{
			spacing=40;
		}
		this.ID=iD;
		SetAvailable(iD);
		string page=AF.MC.GetString(216)+"\n";
		char[] chars=AF.Sys.ReadString("tutorial",AF.Language[AF.LanguageSetting],iD).ToCharArray();

		int lineLength=0;
		string openTag=null;
		string closeTag=null;
		bool inTag=false;
		bool inTagValue=false;
		bool newcolor=false;
		bool endingColor=false;

		// A tag such as <color=#ff0000> is captured whole into openTag, and the part before '='
		// builds closeTag, giving </color>. Each character after the tag is then wrapped in its
		// own open and close tag, so an inserted newline never falls inside a tag. The closing tag
		// in the source is skipped up to its '>'.
		for(int c=0;c<chars.Length;c++){
			// Reads chars[c+1], so a '<' as the very last character would read past the end of the
			// array.
			if(chars[c]=='<'&&chars[c+1]!='/'){
				inTag=true;
				inTagValue=false;
				openTag="<";
				closeTag="</";
			}else if(chars[c]=='<'&&chars[c+1]=='/'){
				endingColor=true;
			}else if(endingColor){
				if(chars[c]=='>'){
					endingColor=false;
					newcolor=false;
				}
			}else if(inTag){//判斷<color=#xxx>line</color>換行
				if(inTagValue){
					openTag+=chars[c];
					if(chars[c]=='>'){
						inTag=false;
						newcolor=true;
					}
				}else{
					if(chars[c]=='='){
						openTag+=chars[c];
						closeTag+=">";
						inTagValue=true;
					}else{
						openTag+=chars[c];
						closeTag+=chars[c];
					}
				}
			}else{
				// '@' characters are dropped, and the final character gets two trailing spaces
				// appended.
				if(chars[c]=='@'){
					continue;
				}else if(newcolor){//當出現新顏色時
					if(c==chars.Length-1){
						page=page+openTag+chars[c]+closeTag+"  ";
					}else{
						page=page+openTag+chars[c]+closeTag;
						lineLength++;
						if(lineLength>=spacing){
							if(AF.LanguageSetting==0){
								if(chars[c]==' '){
									page+="\n";
									lineLength=0;
								}
							}else{
								page+="\n";
								lineLength=0;
							}
						}
					}
				}else if(c==chars.Length-1){
					page=page+chars[c]+"  ";
				}else{
					page+=chars[c];
					lineLength++;
					if(lineLength>=spacing){
						if(AF.LanguageSetting==0){
							if(chars[c]==' '){
								page+="\n";
								lineLength=0;
							}
						}else{
							page+="\n";
							lineLength=0;
						}
					}
				}
			}
		}
		TutorText.text=page;
		SetButtons();
	}
	/// <summary>
	/// availableID only grows, so it holds the highest tutorial ID shown so far.
	/// </summary>
	public void SetAvailable(int id){
		if(availableID>=id){
			return;
		}
		availableID=id;
	}
	public void ResetTutor(int i){
		// Steps by i and clamps the result to 0..availableID. For example, ID 3, availableID 5 and
		// i 4 give 5.
		int j=this.ID+i;
		if(j<0){
			j=0;
		}else if(j>availableID){
			j=availableID;
		}
		SetTutor(j);
	}
	void SetButtons(){
		// An arrow turns red when a step in its direction is possible.
		if(availableID>this.ID){
			rightB.image.color=Color.red;
		}else{
			rightB.image.color=Color.white;
		}
		if(this.ID>0){
			leftB.image.color=Color.red;
		}else{
			leftB.image.color=Color.white;
		}
	}
	public void ShowWarning(){
		Warning.SetActive(true);
	}
	public void CloseWarning(){
		Warning.SetActive(false);
	}
	public void Close(){
		// ManualClose makes later SetTutor calls return at once.
		ManualClose=true;
		AF.UI_s.tutorial(8);
		gameObject.SetActive(false);
	}
}
