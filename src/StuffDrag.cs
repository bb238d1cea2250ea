/*
 * Lets the player drag a worker from one craft table to another, with the left mouse or, when the
 * "rightdrag" setting is 1, with the right mouse. CallMouseDrag starts the drag, stops the old
 * table and turns on the colliders tagged "LP" so that collisions can set newItem. CallMouseUp
 * turns those colliders off again. It then puts the worker back, moves it to an empty table, or
 * swaps it with the worker already there. Each placement writes the worker's ID into
 * AF.User.ShopItem at column ItemCode+6 and restarts the table.
 */
using UnityEngine;

public class StuffDrag : MonoBehaviour {

	public bool Dragable;
	public int StuffID;
	float x;
	float y;
	bool OnDrag;

	public GameObject newItem;
	public GameObject oldItem;

	public GameObject Onuse;
	/// <summary>
	/// 0 means idle, 1 means the right button is held on this worker, and 2 means it was released;
	/// the state returns to 0 afterwards.
	/// </summary>
	int RightButtonDraging;

	public void LocateStuff(GameObject Shop_item){
		gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 1;

		CraftControl cc=Shop_item.GetComponent<CraftControl>();
		CraftControl oldCC;
		// On the first placement there is no old table, so the new table stands in for it and is
		// cleared, then written again.
		if(oldItem!=null){
			oldCC=oldItem.GetComponent<CraftControl>();
		}else{
			oldCC=Shop_item.GetComponent<CraftControl>();
		}

		newItem=Shop_item;
		oldItem=Shop_item;

		this.transform.position=cc.LP.transform.position+new Vector3(0.5f,-3,0);

		cc.stuff=gameObject;
		cc.StuffID=StuffID;

		Onuse = Shop_item;

		// The old slot is cleared before the new one is written, so when both are the same table,
		// the worker's ID is what remains.
		AF.User.ShopItem[oldCC.ItemID][oldCC.ItemCode + 6] = 0.ToString();
		AF.User.ShopItem [cc.ItemID] [cc.ItemCode + 6] = StuffID.ToString();

		cc.crafting = false;
		AF.MC.ResetCraftTables ();

		cc.StartWorking ();
	}

	/// <summary>
	/// Swaps two workers: this one goes to MyShopitem and Other goes to otherShopitem, and both
	/// tables get their IDs written and are restarted.
	/// </summary>
	private void locateTwostuff(GameObject MyShopitem,GameObject otherShopitem,GameObject Other){

		gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 1;

		CraftControl MyCC=MyShopitem.GetComponent<CraftControl>();
		CraftControl OtherCC = otherShopitem.GetComponent<CraftControl> ();

		newItem=MyShopitem;
		oldItem=MyShopitem;

		Other.GetComponent<StuffDrag> ().newItem = otherShopitem;
		Other.GetComponent<StuffDrag>().oldItem=otherShopitem;
		Other.GetComponent<StuffDrag> ().Onuse = otherShopitem;

		Onuse = MyShopitem;

		this.transform.position=MyCC.LP.transform.position+new Vector3(0.5f,-3,0);
		Other.transform.position = OtherCC.LP.transform.position + new Vector3 (0.5f, -3, 0);

		MyCC.stuff=gameObject;
		MyCC.StuffID=StuffID;

		OtherCC.stuff = Other;
		OtherCC.StuffID = Other.GetComponent<StuffDrag> ().StuffID;


		AF.User.ShopItem[MyCC.ItemID][MyCC.ItemCode+6]=StuffID.ToString();
		AF.User.ShopItem[OtherCC.ItemID][OtherCC.ItemCode+6]=Other.GetComponent<StuffDrag>().StuffID.ToString();

		MyCC.StopWorking();
		OtherCC.crafting = false;
		AF.MC.ResetCraftTables ();
		MyCC.StartWorking();
		OtherCC.StartWorking();
	}

	void Update(){
		if (OnDrag) {
			x = Input.mousePosition.x;
			y = Input.mousePosition.y;
		}

		// AF.MC.OnRightButtonDrag lets only one worker start a right-button drag at a time.
		if (Input.GetMouseButton (1)&&!AF.MC.OnRightButtonDrag) {
			if (PlayerPrefs.GetInt ("rightdrag") != 1) {
				return;
			}
			if (Time.timeScale != 0
			    && AF.UI_s.button_move.GetComponent<UnityEngine.UI.Button> ().interactable
			    && AF.User.tutorial >= 50 && !AF.EC.Onevent && !AF.OnAdvanturePage && AF.UI_s.CheckCurrentWindow ()) {
				// The drag starts only if the ray under the cursor hits this worker's own
				// collider.
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				RaycastHit2D hit = Physics2D.GetRayIntersection (ray, Mathf.Infinity);

				if (hit.collider != null) {
					if (hit.collider.transform == this.transform) {
						RightButtonDraging = 1;
						AF.MC.OnRightButtonDrag=true;
					}
				}
			}
		}
		if (RightButtonDraging==1) {
			if (Input.GetMouseButtonUp (1)) {
				RightButtonDraging = 2;
			}
		}
		if(RightButtonDraging>=1) {
			CallMouseDrag ();
			if (RightButtonDraging == 2) {
				CallMouseUp ();
				RightButtonDraging = 0;
				AF.MC.OnRightButtonDrag=false;
			}
		}
	}

	void OnMouseDrag(){
		if (AF.Dragable) {
			CallMouseDrag ();
		}
	}

	void CallMouseDrag(){
		if (AF.shop_running && Dragable) {

			if (OnDrag == false) {
				OnDrag = true;

				// Runs once per drag: the effect is spawned, the sprite is raised to order 5 so it
				// draws on top, and the old table stops working.
				GameObject shock = Instantiate (AF.item.Shock, this.transform.position + new Vector3 (0, 35, 0), Quaternion.identity) as GameObject;
				gameObject.GetComponent<SpriteRenderer> ().sortingOrder = 5;
				AF.MC.PlayAudio (shock.GetComponent<AudioSource> ());

				shock.transform.parent = gameObject.transform;
				oldItem.GetComponent<CraftControl> ().StopWorking ();

				GameObject[] LPs = GameObject.FindGameObjectsWithTag ("LP");
				foreach (GameObject lp in LPs) {
					lp.GetComponent<BoxCollider2D> ().enabled = true;
				}
				// Change animation
				GetComponent<CharacterAnimator>().Animate_start(1,"surprise");
			}

			// The worker follows the cursor 50 pixels lower, at 10 units in front of the camera.
			transform.position = Camera.main.ScreenToWorldPoint (new Vector3 (x, y-50, 10));
		}
	}

	void OnMouseUp(){
		if (AF.Dragable) {
			CallMouseUp ();
		}
	}

	void CallMouseUp(){
		if (!OnDrag) {
			return;
		}
		OnDrag = false;

		GameObject[] LPs=GameObject.FindGameObjectsWithTag("LP");
		foreach(GameObject lp in LPs){
			lp.GetComponent<BoxCollider2D>().enabled=false;
		}
			
		if (oldItem == newItem) {
			this.transform.position=newItem.GetComponent<CraftControl>().LP.transform.position;

			LocateStuff (newItem);
		} else {
			if (newItem.GetComponent<CraftControl> ().stuff != null) {
				// A table with ItemCode 4 that is crafting keeps its worker, so the dragged one
				// goes back to its old table.
				if (newItem.GetComponent<CraftControl> ().ItemCode == 4 && newItem.GetComponent<CraftControl> ().crafting) {
					this.transform.position = oldItem.GetComponent<CraftControl> ().LP.transform.position;

					LocateStuff (oldItem);
				} else {
					GameObject otherStuff = newItem.GetComponent<CraftControl> ().stuff;
					locateTwostuff (newItem, oldItem, otherStuff);
				}
			} else {
				// The old table is emptied first, since no worker moves into it.
				oldItem.GetComponent<CraftControl> ().stuff = null;
				LocateStuff (newItem);
			}
		}
	}

	void OnCollisionStay2D(Collision2D other){
		if (other.gameObject.tag == "LP") {
			// newItem becomes the table that owns the LP collider being touched; leaving that
			// collider falls back to the old table.
			newItem=other.transform.parent.gameObject;
		}
	}

	void OnCollisionExit2D(Collision2D other){
		if (other.gameObject.tag == "LP") {
			newItem=oldItem;
		}
	}
}
