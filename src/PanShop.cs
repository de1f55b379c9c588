/*
 * Runs the shop for themes, trap shapes and powers, with money, owned items and power counters all
 * kept in PlayerPrefs. Awake fills any missing keys with defaults, loads them into fields and
 * draws every panel. Each buy handler compares a price with money, deducts it, saves, then redraws
 * through the same set and description methods. Theme and shape ownership is kept in
 * comma-separated price strings in which 0 means owned. LateUpdate eases the sliding panel and the
 * tab tints toward their targets every frame.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PanShop : MonoBehaviour {
	public Transform pan,menu;
	public Transform[] btn_menu;
	/// <summary>
	/// Each frame, Lerp moves the fraction deltaTime*speed of the remaining gap, clamped at 1.
	/// </summary>
	public float speed;
	public bool isPanShowing = false;
	int isActive = 0;
	public Transform selectedTheme;
	public Material[] ele;
	public ParticleSystem[] lightning;
	public Transform[] themes;
	public Transform[] l;
	public Transform powers;
	public Transform shapeSpikes;
	/// <summary>
	/// The panel's hidden x offset; the shown position is its negation, so the panel slides between
	/// -360 and +360.
	/// </summary>
	Vector3 posD = new Vector3(-360,0,0);
	/// <summary>
	/// The per-use price is indexed by the power's upgrade level 0..4, so level 0 costs 100 and
	/// level 4 costs 150.
	/// </summary>
	int[] powerPrice = new int[]{100,110,120,130,150};
	/// <summary>
	/// Cost to go from level n to n+1; the length 4 is the top level.
	/// </summary>
	int[] powerlvlPrice = new int[]{200,400,800,1600};
	int buyI,themeI,shapeSpikeI,m;
	int slowmotionlvl,coinx2lvl;
	int slowmotion,coinx2,life1;
	/// <summary>
	/// Item prices, where 0 marks an owned item.
	/// </summary>
	int[] shoplistTheme,shoplistShapeSpike;
	public Text txt_dollorMainmenu , money;

	Color cA,cD;

	void Awake()
	{
		isActive = 0;
		shoplistTheme = new int[themes.Length];
		shoplistShapeSpike = new int[shapeSpikes.childCount];

		// shoplistTheme is still all zeros here, so setTheme treats the saved theme as owned and
		// applies it before the prices load.
		if(PlayerPrefs.HasKey("theme"))
		{
			themeI = PlayerPrefs.GetInt("theme");
			
		}else{
			PlayerPrefs.SetInt("theme", 0);
			themeI = PlayerPrefs.GetInt("theme");
		}
		setTheme (themeI);
		setAllPowers ();
		setPowersDescription (0);
		setPowersDescription (1);
		setPowersDescription (2);
		if(PlayerPrefs.HasKey("money"))
		{
			m = PlayerPrefs.GetInt("money");
			
		}else{
			PlayerPrefs.SetInt("money", 0);
			m = PlayerPrefs.GetInt("money");
		}
		setMoney ();
		if(PlayerPrefs.HasKey("shoplistTheme"))
		{
			setShopListTheme (PlayerPrefs.GetString("shoplistTheme"),shoplistTheme);
		}else{
			// Ten theme prices; the first is 0, so it is owned from the start.
			PlayerPrefs.SetString("shoplistTheme", "0,20,30,40,50,60,70,80,90,100");
			setTheme (0);
		}
		setShopListTheme (PlayerPrefs.GetString("shoplistTheme"),shoplistTheme);
		if(PlayerPrefs.HasKey("shoplistShapeSpike") && PlayerPrefs.HasKey("shapeSpike"))
		{
			shoplistToArray (PlayerPrefs.GetString("shoplistShapeSpike"),shoplistShapeSpike);
			shapeSpikeI = PlayerPrefs.GetInt ("shapeSpike");
		}else{
			PlayerPrefs.SetString("shoplistShapeSpike","0,250,500,800,800");
			PlayerPrefs.SetInt("shapeSpike", 0);
			PlayerPrefs.SetInt("shapeTile", 0);
			shapeSpikeI = PlayerPrefs.GetInt ("shapeSpike");
			shoplistToArray (PlayerPrefs.GetString("shoplistShapeSpike"),shoplistShapeSpike);
		}
		setShapeSpike (shapeSpikeI);
		// Opens the first tab; cA and cD are only read later, in LateUpdate.
		onMenuBtn (0);

		cA = cD = Color.white;
		cD.a = 0.2f;
	}

	void LateUpdate()
	{
		if (isPanShowing) {
			pan.localPosition = Vector3.Lerp (pan.localPosition, -posD, Time.deltaTime*speed);
		} else {
			pan.localPosition = Vector3.Lerp (pan.localPosition, posD, Time.deltaTime*speed);
		}
		for(int i=0;i<btn_menu.Length;i++)
		{
			if(i==isActive)
			{
				btn_menu[i].GetComponent<Image>().color = Color.Lerp(btn_menu[i].GetComponent<Image>().color,cA,Time.deltaTime*speed);

			}else{
				btn_menu[i].GetComponent<Image>().color = Color.Lerp(btn_menu[i].GetComponent<Image>().color,cD,Time.deltaTime*speed);
			}
		}
	}

	public void onMenuBtn(int i)
	{
		playTap ();
		isActive = i;
		// Only the first childCount-2 children are tab pages, and the last two are left as they
		// are; an out-of-range i hides every page.
		for(int k=0;k<menu.childCount-2;k++)
		{
			if(i==k)
			{
				menu.GetChild(k).gameObject.SetActive(true);
			}else{
				menu.GetChild(k).gameObject.SetActive(false);
			}
		}
	}
	public void setShapeSpike(int i)
	{
		playTap ();
		// c keeps its black RGB, and only its alpha changes: 0.2 for owned shapes and 0.5 for
		// priced ones.
		Color c = Color.black;
		for(int j=0;j<shapeSpikes.childCount;j++) 
		{
			// An owned shape gets a non-clickable overlay and a dash; an unowned one keeps a
			// clickable overlay showing its price.
			if(shoplistShapeSpike[j]==0)
			{
				shapeSpikes.GetChild(j).GetComponent<Image>().color = Color.white;
				c.a = 0.2f;
				shapeSpikes.GetChild(j).GetChild(0).GetComponent<Image>().color = c;
				shapeSpikes.GetChild(j).GetChild(0).GetComponent<Image>().raycastTarget = false;
				shapeSpikes.GetChild(j).GetChild(1).GetComponent<Text>().text = "-";
			}else{
				c.a = 0.5f;
				shapeSpikes.GetChild(j).GetChild(0).GetComponent<Image>().color = c;
				shapeSpikes.GetChild(j).GetChild(0).GetComponent<Image>().raycastTarget = true;
				shapeSpikes.GetChild(j).GetChild(1).GetComponent<Text>().text = "Buy\n$ " + shoplistShapeSpike[j];
			}
		}

		c = Color.white;
		c.a = 0.2f;
		shapeSpikes.GetChild(i).GetChild(0).GetComponent<Image>().color = c;
		shapeSpikes.GetChild(i).GetChild(1).GetComponent<Text>().text = "E";
		shapeSpikeI = i;

		PlayerPrefs.SetInt("shapeSpike",shapeSpikeI);
		// PlatformLinearManager spawns fire for shape 3, and tile prefab 1 comes with it.
		if (shapeSpikeI == 3) {
			PlayerPrefs.SetInt ("shapeTile", 1);
		} else {
			PlayerPrefs.SetInt("shapeTile", 0);
		}
	}
	public void onBuyShapeSpike(int i)
	{
		playTap ();
		// Because 0 means owned, an owned shape also takes the else branch. Example: with money
		// 300, buying index 1 at 250 leaves 50, and the list becomes 0,0,500,800,800.
		if(shoplistShapeSpike[i]<=PlayerPrefs.GetInt("money")&&shoplistShapeSpike[i]!=0)
		{
			PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money")-shoplistShapeSpike[i]);
			setMoney();
			shapeSpikes.GetChild(i).GetComponent<Image>().color = Color.white;
			shoplistShapeSpike[i]=0;
			string s = string.Empty;
			// The list is rebuilt without a trailing comma so that shoplistToArray parses every
			// field.
			for(int j=0;j<shoplistShapeSpike.Length;j++) 
			{
				
				if(j==shoplistShapeSpike.Length-1)
				{
					s+=shoplistShapeSpike[j];
				}else{
					s+=shoplistShapeSpike[j]+",";
				}
				
			}
			PlayerPrefs.SetString("shoplistShapeSpike",s);
			shoplistToArray(PlayerPrefs.GetString("shoplistShapeSpike"),shoplistShapeSpike);
			setShapeSpike(i);
			GetComponent<CanMain>().showMsg(1,"Purchased Shape.");
		}else{
			GetComponent<CanMain>().showMsg(1,"Not Enough Money.");
		}
	}
		
	/// <summary>
	/// Sets every missing power key to 0, then loads levels and counts into the fields that the
	/// buy, upgrade and description methods use.
	/// </summary>
	void setAllPowers()
	{
		if(!PlayerPrefs.HasKey("powerSlowMotionLVL"))
		{
			PlayerPrefs.SetInt("powerSlowMotionLVL",0);
		}
		if(!PlayerPrefs.HasKey("power2xCoinLVL"))
		{
			PlayerPrefs.SetInt("power2xCoinLVL",0);
		}
		if(!PlayerPrefs.HasKey("powerSlowMotion"))
		{
			PlayerPrefs.SetInt("powerSlowMotion",0);
		}
		if(!PlayerPrefs.HasKey("power2xCoin"))
		{
			PlayerPrefs.SetInt("power2xCoin",0);
		}
		if(!PlayerPrefs.HasKey("power+1Life"))
		{
			PlayerPrefs.SetInt("power+1Life",0);
		}

		slowmotionlvl = PlayerPrefs.GetInt("powerSlowMotionLVL");
		coinx2lvl = PlayerPrefs.GetInt("power2xCoinLVL");
		slowmotion=PlayerPrefs.GetInt("powerSlowMotion");
		coinx2=PlayerPrefs.GetInt("power2xCoin");
		life1 = PlayerPrefs.GetInt("power+1Life");
	}
	public void onUpgradePowers(int i)
	{
		playTap ();
		switch(i)
		{
		case 0:
			// The cost comes from the current level: at level 1 with 500 money, the upgrade pays
			// 400 and moves to level 2.
			if(powerlvlPrice[slowmotionlvl]<=PlayerPrefs.GetInt("money")&&powerlvlPrice.Length>slowmotionlvl)
			{
				PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money")-powerlvlPrice[slowmotionlvl]);
				slowmotionlvl++;
				PlayerPrefs.SetInt("powerSlowMotionLVL",slowmotionlvl);
				setMoney();
				GetComponent<CanMain>().showMsg(1,"Power Upgraded.");
			}else{
				GetComponent<CanMain>().showMsg(1,"Not Enough Money.");
			}
			break;
		case 1:

			if(powerlvlPrice[coinx2lvl]<=PlayerPrefs.GetInt("money")&&powerlvlPrice.Length>coinx2lvl)
			{
				PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money")-powerlvlPrice[coinx2lvl]);
				coinx2lvl++;
				PlayerPrefs.SetInt("power2xCoinLVL",coinx2lvl);
				setMoney();
				GetComponent<CanMain>().showMsg(1,"Power Upgraded.");
			}else{
				GetComponent<CanMain>().showMsg(1,"Not Enough Money.");
			}
			break;
		}
		// An i other than 0 or 1 upgrades nothing, but its row is still redrawn.
		setPowersDescription (i);
	}

	public void onBuyPowers(int i)
	{
		playTap ();
		switch(i)
		{
		case 0:
			// The price follows the upgrade level, so slow time at level 2 costs 120 per use.
			if(powerPrice[slowmotionlvl]<=PlayerPrefs.GetInt("money"))
			{
				PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money")-powerPrice[slowmotionlvl]);
				slowmotion ++;
				PlayerPrefs.SetInt("powerSlowMotion",slowmotion);
				setMoney();
				GetComponent<CanMain>().showMsg(1,"Purchased Power.");
			}else{
				GetComponent<CanMain>().showMsg(1,"Not Enough Money.");
			}
			break;
		case 1:

			if(powerPrice[coinx2lvl]<=PlayerPrefs.GetInt("money"))
			{
				PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money")-powerPrice[coinx2lvl]);
				coinx2 ++;
				PlayerPrefs.SetInt("power2xCoin",coinx2);
				setMoney();
				GetComponent<CanMain>().showMsg(1,"Purchased Power.");
			}else{
				GetComponent<CanMain>().showMsg(1,"Not Enough Money.");
			}
			break;
		case 2:
			// The extra life has a fixed price of 200 and no levels.
			if( 200 <= PlayerPrefs.GetInt("money") )
			{
				PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money")-200);
				life1 ++;
				PlayerPrefs.SetInt("power+1Life", life1);
				setMoney();
				GetComponent<CanMain>().showMsg(1,"Purchased Power.");
			}else{
				GetComponent<CanMain>().showMsg(1,"Not Enough Money.");
			}
			break;
		}
		setPowersDescription (i);
	}

	/// <summary>
	/// Draws one power row. Below the top level the upgrade button (child 2) is enabled; at level 4
	/// it is disabled and shows dashes. The last setLvl argument is 2 for slow time and 3 for
	/// double coins. The life row only shows its total, at child 3.
	/// </summary>
	void setPowersDescription(int i)
	{
		switch(i) 
		{
		case 0 :
			if(powerlvlPrice.Length>slowmotionlvl)
			{
				powers.GetChild(i).GetChild(1).GetComponent<Text>().text = "Slow Time";
				powers.GetChild(i).GetChild(2).GetComponent<Button>().interactable = true;
				powers.GetChild(i).GetChild(3).GetChild(0).GetComponent<Text>().text = "Buy ($ "+powerPrice[slowmotionlvl]+")";
				setLvl(powers.GetChild(i).GetChild(4),slowmotionlvl,powers.GetChild(i).GetChild(4).GetChild(6),powers.GetChild(i).GetChild(4).GetChild(5),2);
			}else{
				powers.GetChild(i).GetChild(1).GetComponent<Text>().text = "Slow Time";
				powers.GetChild(i).GetChild(3).GetChild(0).GetComponent<Text>().text = "Buy ($ "+powerPrice[slowmotionlvl]+")";
				powers.GetChild(i).GetChild(2).GetChild(0).GetComponent<Text>().text = "-------";
				powers.GetChild(i).GetChild(2).GetComponent<Button>().interactable = false;	
				setLvl(powers.GetChild(i).GetChild(4),slowmotionlvl,powers.GetChild(i).GetChild(4).GetChild(6),powers.GetChild(i).GetChild(4).GetChild(5),2);
			}
			powers.GetChild(i).GetChild(5).GetComponent<Text>().text = "Total : "+slowmotion;
			break;
		case 1:
			if(powerlvlPrice.Length>coinx2lvl)
			{
				powers.GetChild(i).GetChild(1).GetComponent<Text>().text = "2 x COIN";
				powers.GetChild(i).GetChild(2).GetComponent<Button>().interactable = true;
				powers.GetChild(i).GetChild(3).GetChild(0).GetComponent<Text>().text = "Buy ($ "+powerPrice[coinx2lvl]+")";
				setLvl(powers.GetChild(i).GetChild(4),coinx2lvl,powers.GetChild(i).GetChild(4).GetChild(6),powers.GetChild(i).GetChild(4).GetChild(5),3);
			}else{
				powers.GetChild(i).GetChild(1).GetComponent<Text>().text = "2 x COIN";
				powers.GetChild(i).GetChild(2).GetChild(0).GetComponent<Text>().text = "-------";
				powers.GetChild(i).GetChild(2).GetComponent<Button>().interactable = false;
				powers.GetChild(i).GetChild(3).GetChild(0).GetComponent<Text>().text = "Buy ($ "+powerPrice[coinx2lvl]+")";
				setLvl(powers.GetChild(i).GetChild(4),coinx2lvl,powers.GetChild(i).GetChild(4).GetChild(6),powers.GetChild(i).GetChild(4).GetChild(5),3);
			}
			powers.GetChild(i).GetChild(5).GetComponent<Text>().text = "Total : "+coinx2;
			break;
		case 2 :
			powers.GetChild(i).GetChild(3).GetComponent<Text>().text = "Total : "+life1;
			break;
		}
	}
	/// <summary>
	/// Puts the level label on marker lvl and shows (lvl+1)*multiply followed by S, so slow time at
	/// level 1 reads 4S. Below the top level, the price label shows the next upgrade cost over
	/// marker lvl+1; at level 4 it is hidden. Markers 0..lvl are opaque and the rest are dimmed, so
	/// t needs five marker children.
	/// </summary>
	void setLvl(Transform t,int lvl,Transform txt_lvl,Transform txt_lvl_price,int multiply )
	{
		Color c,c2;
		c=c2=Color.white;
		c2.a = 0.2f;
		if(lvl==powerlvlPrice.Length)
		{
			txt_lvl.localPosition = t.GetChild (lvl).localPosition;
			txt_lvl.GetComponent<Text> ().text = ((lvl +1) * multiply) + "S";
			txt_lvl_price.gameObject.SetActive(false);
		}else{
			txt_lvl.localPosition = t.GetChild (lvl).localPosition;
			txt_lvl.GetComponent<Text> ().text = ( (lvl +1) * multiply) + "S";
			txt_lvl_price.GetComponent<Text>().text = powerlvlPrice[lvl] + "";
			txt_lvl_price.localPosition = t.GetChild (lvl+1).localPosition;
		}

		for(int i=0;i<powerPrice.Length;i++)
		{
			if(lvl >= i)
			{
				t.GetChild(i).GetComponent<Image>().color = c;
			}else{
				t.GetChild(i).GetComponent<Image>().color = c2;
			}
		}
	}

	public void setTheme(int themeI)
	{
		playTap ();
		// A theme is applied only when its price is 0, though the tap sound plays either way. All
		// children except the last are its palette, and colour i goes to ele[i]; c[2] and ele[7]
		// are read, so at least three swatches and eight materials are needed.
		if(shoplistTheme[themeI]==0)
		{
			List<Color> c = new List<Color>();
		for(int i=0;i<themes[themeI].transform.childCount-1;i++)
		{
			c.Add(themes[themeI].transform.GetChild(i).GetComponent<Image>().color);
		}
		for(int i=0;i<c.Count;i++)
		{
			ele[i].color = c[i];
		}
			// Colour 2 also tints materials 5 to 7 and colours the lightning particles and trails.
			ele[0].SetColor ("_EmissionColor", c [0]);
			ele[2].SetColor ("_EmissionColor", c [2]);

			ele [5].SetColor ("_TintColor", c [2]);
			ele [6].SetColor ("_TintColor", c [2]);
			ele [7].SetColor ("_TintColor", c [2]);

			for (int i = 0; i < lightning.Length; i++) {
				var main = lightning [i].main;

				main.startColor = c [2];
				var trails = lightning [i].trails;
				trails.colorOverLifetime = c [2];
				trails.colorOverTrail = c [2];
			}
		// Places the selection marker 100 units per index in from the parent's right edge, so
		// theme 3 sits 300 in.
		float to = 100f;
		to*=themeI;
		selectedTheme.GetComponent<RectTransform>().SetInsetAndSizeFromParentEdge( RectTransform.Edge.Right , to , 100f );
		for(int i=0;i<selectedTheme.childCount;i++)
		{
			// Each marker child gets the inverse of its palette colour, so (0.2,0.6,1) becomes
			// (0.8,0.4,0).
			selectedTheme.GetChild(i).GetComponent<Image>().color = new Color(1-c[i].r,1-c[i].g,1-c[i].b);
		}
		PlayerPrefs.SetInt("theme",themeI);
		}
	}

	public void onBuy(int i)
	{
		buyI = i;
		onBuyYes ();
	}

	void onBuyYes()
	{
		playTap ();
		// An owned theme costs 0, so it passes and is simply applied again. Example: with money
		// 50, theme 2 at 30 leaves 20 and the list 0,20,0,40,...
		if(shoplistTheme[buyI]<=PlayerPrefs.GetInt("money"))
		{
			m = (PlayerPrefs.GetInt("money")-shoplistTheme[buyI]);
			shoplistTheme[buyI] = 0;
			string s = string.Empty;
			for(int i=0;i<shoplistTheme.Length;i++) 
			{
				
				if(i==shoplistTheme.Length-1)
				{
					s+=shoplistTheme[i].ToString();
				}else{
					s+=shoplistTheme[i]+",";
				}
				
			}
			PlayerPrefs.SetInt("money",m);
		PlayerPrefs.SetString("shoplistTheme",s);
			// Re-parsing also hides the price label of the theme just bought.
			setShopListTheme(PlayerPrefs.GetString("shoplistTheme"),shoplistTheme);
			setMoney();
			setTheme(buyI);
			GetComponent<CanMain>().showMsg(1,"Purchased Theme.");
		}else{
			GetComponent<CanMain>().showMsg(1,"Not Enough Money.");
		}
	}

	/// <summary>
	/// Fills the array in place. Extra fields in the string throw, missing ones leave the tail
	/// unchanged, and a non-number makes int.Parse throw.
	/// </summary>
	void shoplistToArray(string shop,int[] shoplist)
	{
		char[] splitChar = { ',' };
		string[] shopString  = shop.Split (splitChar);

		for(int i=0;i<shopString.Length;i++)
		{
			shoplist[i] = int.Parse(shopString[i]);
		}
	}
	/// <summary>
	/// The labels read the shoplistTheme field, which is what every call passes in. A nonzero price
	/// is shown on l[i]; a 0 hides that label, and nothing here shows it again.
	/// </summary>
	void setShopListTheme(string shop,int[] shoplist)
	{
		shoplistToArray (shop, shoplist);
		for(int i=0;i<l.Length;i++)
		{
			if(shoplistTheme[i]!=0)
			{
				l[i].transform.GetChild(0).GetComponent<Text>().text = "$ " + shoplistTheme[i];
			}else{
				l[i].gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Reloads money from PlayerPrefs so the display matches the value just saved.
	/// </summary>
	void setMoney()
	{
		m = PlayerPrefs.GetInt("money");
		money.text = m.ToString ();
		txt_dollorMainmenu.text = m.ToString ();
	}

	void playTap()
	{
		if (PlayerPrefs.GetInt("sound") == 1)
			GetComponents<AudioSource> () [0].Play ();
	}
}
