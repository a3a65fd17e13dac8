/*
 * Loads and saves one GameDataVO as XML that is AES-encrypted and stored base64 in data.txt under
 * Application.persistentDataPath. The bundled GameData/data text asset is the fallback whenever
 * that file cannot be read. The first access to instance creates the manager, and its Awake runs
 * straight away. Awake reads the saved file and falls back to the defaults when FillGameData
 * rejects it because of a different account id. FillGameData turns a parsed document into fields
 * of _gameData, and FillXml builds the same structure back for SaveData. SaveData runs on
 * application quit.
 */
using System;
using System.Xml;
using System.IO;
using System.Text;
using UnityEngine;
using System.Security.Cryptography;

public class SaveLoadManager : MonoBehaviour
{
	/// <summary>
	/// When set before loading, FillGameData ORs this into every Purchases and Tutorial flag, so
	/// all of them load as true, as long as those elements exist.
	/// </summary>
	public static bool unlockAll;
	/// <summary>
	/// When set before loading, coins load as 100000 instead of the stored count, but only if a
	/// Coins element exists.
	/// </summary>
	public static bool giveManyCoins;
	/// <summary>
	/// Raises only the loaded removeAds flag; the other purchases keep their stored values.
	/// </summary>
	public static bool removeAds;
	
	/*==================================== public ====================================*/

	static SaveLoadManager _instance;
	
	/// <summary>
	/// AddComponent runs Awake before the getter returns, so the data is already loaded on first
	/// access.
	/// </summary>
	public static SaveLoadManager instance
	{
		get
		{
			if ( _instance == null )
			{
				_instance = new GameObject( "SaveLoadManager" ).AddComponent<SaveLoadManager>();
				// Keeps the manager and its loaded data across scene loads.
				DontDestroyOnLoad( _instance );
			}
			
			return _instance; 
		}
	}
	
	public GameDataVO gameData
	{
		get { return _gameData; }
		set { _gameData = value; }
	}
	
	/*================================= private/protected ================================*/
	
	static string key = "12345678901234567890123456789012";

	GameDataVO _gameData;
	
	/// <summary>
	/// An empty result from LoadData means only that the saved file's PrimaryAccount id did not
	/// match this device. In that case the bundled defaults are loaded into the same _gameData.
	/// </summary>
	public void Awake()
	{
		_gameData = new GameDataVO();
		
		if ( LoadData(false) == string.Empty)
		{
			LoadData(true);
		}
	}

	/*============================== MonoBehaviour ==============================*/
	
	
	public void OnApplicationQuit()
	{
		// Saves before destroying the object. Only the instance getter creates a manager, so any
		// later access would build a new one that reloads from disk.
		SaveData();
		
		Destroy(gameObject);
	}
	
	
	/*============================== Public ==============================*/
	
	public string LoadData(bool forceDefault)
	{
		// Returns the XML text that was applied, or an empty string when FillGameData rejects it.
		// The device account id is refreshed before parsing, so FillGameData compares against the
		// current account.
		string gameDataString = string.Empty;
		
		_gameData.primaryAccountID = AndroidNativeHelper.AndroidCallString("GetPrimaryAccount");
		
		if ( !forceDefault )
		{
			StreamReader reader = null;
			// A missing file, invalid base64 or a failed decrypt all fall back to the bundled
			// default text instead of propagating.
			try
			{
				FileStream fileStream = File.OpenRead( Application.persistentDataPath+"/data.txt" );
				reader = new StreamReader( fileStream, Encoding.UTF8 );
				gameDataString = Decrypt(reader.ReadToEnd());
				
				reader.Close();
				reader = null;
			}
			catch (Exception)
			{
				if ( reader != null ) reader.Close();
				gameDataString = ( Resources.Load("GameData/data") as TextAsset).text;
			}
		}
		else
		{
			gameDataString = ( Resources.Load("GameData/data") as TextAsset).text;
		}
		
		XmlDocument doc = new XmlDocument ();
		// Stops external DTDs and entities from being fetched. Malformed XML still throws from
		// LoadXml, and that exception is not caught here.
		doc.XmlResolver = null;
		doc.LoadXml( gameDataString );
		
		if ( !FillGameData(doc) )
		{
			gameDataString = string.Empty;
		}
		
		doc = null;
		
		return gameDataString;
	}

	/// <summary>
	/// _gameData is always serialized, but a non-empty xmlstring is written in its place.
	/// FileMode.Create overwrites any existing file. Returns the encrypted base64 text, not the
	/// XML.
	/// </summary>
	public string SaveData(string xmlstring = "")
	{
		string stringData = GetXMLStringData(_gameData);
		
		stringData = (xmlstring!=string.Empty) ? xmlstring : stringData ;
		stringData = Encrypt(stringData);
		
		StreamWriter sw = new StreamWriter( File.Open( Application.persistentDataPath+"/data.txt", FileMode.Create), Encoding.UTF8 );
		sw.Write(stringData);
		sw.Flush();
		sw.Close();
		sw = null;
		
		return stringData;
	}
	
	
	/*============================== Private ==============================*/
	
	bool FillGameData( XmlDocument doc )
	{
		// Each section is found by XPath, so element order in the file does not matter. An absent
		// section is skipped. A present section must hold all of its children and attributes, or
		// the null access throws. Returns false only on an account mismatch, which is checked
		// before any field is written.
		XmlNode dataNode = doc.SelectSingleNode( "/Data" );
		XmlNode node;
		
		node = dataNode.SelectSingleNode( "PrimaryAccount" );
		
		if( node!=null )
		{
			string primaryAccount = node.Attributes["id"].InnerText;
			// A stored id passes when it equals the current device account or the fixed literal. A
			// file from another account makes LoadData return empty, and Awake then loads
			// defaults.
			if( primaryAccount!=_gameData.primaryAccountID && primaryAccount!="DEADBEEF" )
			{
				return false;
			}
		}
		
		node = dataNode.SelectSingleNode( "Purchases" );
		
		if( node!=null )
		{
			// The static switches can only raise a stored flag, never lower it.
			_gameData.removeAds = bool.Parse( node["RemoveAds"].InnerText ) || unlockAll || removeAds;
			_gameData.doubleCoins = bool.Parse( node["DoubleCoins"].InnerText ) || unlockAll;
			_gameData.autoReload = bool.Parse( node["AutoReload"].InnerText ) || unlockAll;
			_gameData.maximumJohnny = bool.Parse( node["MaxJohnny"].InnerText ) || unlockAll;
			_gameData.maximumSupers = bool.Parse( node["MaxSupers"].InnerText ) || unlockAll;
			_gameData.kingOfSevenSeas = bool.Parse( node["KingOfSevenSeas"].InnerText ) || unlockAll;
		}
		
		XmlNodeList treasureNodes = dataNode.SelectNodes( "Collectables/Sticky" );
		
		if( treasureNodes!=null )
		{
			foreach ( XmlNode xmlTreasureNode in treasureNodes )
			{
				// The id attribute is the collection slot and the text is the count, matching what
				// FillXml writes.
				_gameData.SetCollection( int.Parse( xmlTreasureNode.Attributes["id"].InnerText ), int.Parse( xmlTreasureNode.InnerText ) );
			}
		}
		
		// HighScores has no null check, so the document must contain it. LifetimeScore and
		// LifetimeCoins are also looked up inside it.
		XmlNode highScoreNode = dataNode.SelectSingleNode( "HighScores" );
		XmlNodeList highScoresNodes = highScoreNode.SelectNodes( "HighScore" );
		
		if( highScoresNodes!=null )
		{
			for ( int i=0; i<highScoresNodes.Count; i++ )
			{
				// Scores go to slots by their order in the file, so the first HighScore element
				// fills slot 0.
				ScoreVO scoreVO = new ScoreVO(string.Empty, 0, 0);
				scoreVO.name = highScoresNodes[i].Attributes["Name"].InnerText;
				scoreVO.days = int.Parse( highScoresNodes[i].Attributes["Days"].InnerText );
				scoreVO.score = int.Parse( highScoresNodes[i].InnerText );
				
				_gameData.SetScore( i, scoreVO );
			}
		}
		
		XmlNode scoreNode = highScoreNode.SelectSingleNode( "LifetimeScore" );
		
		if( scoreNode!=null )
		{
			_gameData.lifetimeScore = double.Parse( scoreNode.InnerText );
		}
		
		XmlNode coinNode = highScoreNode.SelectSingleNode( "LifetimeCoins" );
		
		if( coinNode!=null )
		{
			_gameData.lifetimeCoins = double.Parse( coinNode.InnerText );
		}
		
		node = dataNode.SelectSingleNode( "MaxHearts" );
		
		if( node!=null )
		{
			// Stored values below a floor are raised. Hearts under 2 load as 2, negative coins or
			// ammo as 0, and a laser size, duration or ammo level under 1 as 1.
			_gameData.maxHearts = Mathf.Max( 2, int.Parse( node.InnerText ) );
		}
		
		node = dataNode.SelectSingleNode( "Coins" );
		
		if( node!=null )
		{
			_gameData.coins = giveManyCoins ? 100000 : Mathf.Max( 0, int.Parse( node.InnerText ) );
		}
		
		node = dataNode.SelectSingleNode( "Supers/Laser" );
		
		if( node!=null )
		{
			_gameData.superLaser = bool.Parse( node.InnerText );
			_gameData.laserSize = Mathf.Max( 1, int.Parse( node.Attributes["size"].InnerText ) );
			_gameData.laserDuration = Mathf.Max( 1, int.Parse( node.Attributes["duration"].InnerText ) );
		}
		
		node = dataNode.SelectSingleNode( "Ammo" );
		
		if( node!=null )
		{
			_gameData.ammoLevel = Mathf.Max( 1, int.Parse( node.Attributes["level"].InnerText ) );
			_gameData.ammoLaser = Mathf.Max( 0, int.Parse( node["Laser"].InnerText ) );
			_gameData.ammoRemote = Mathf.Max( 0, int.Parse( node["Remote"].InnerText ) );
			_gameData.ammoForce = Mathf.Max( 0, int.Parse( node["Force"].InnerText ) );
		}
		
		node = dataNode.SelectSingleNode( "Tutorial" );
		
		if( node!=null )
		{
			_gameData.hasSaidFirstHello = bool.Parse( node["HasSaidFirstHello"].InnerText ) || unlockAll;
			_gameData.hasEnteredShop = bool.Parse( node["HasEnteredShop"].InnerText ) || unlockAll;
			_gameData.hasUpgradedHearts = bool.Parse( node["HasUpgradedHearts"].InnerText ) || unlockAll;
			_gameData.hasSoldTreasure = bool.Parse( node["HasSoldTreasure"].InnerText ) || unlockAll;
			_gameData.hasSeenSupers = bool.Parse( node["HasSeenSupers"].InnerText ) || unlockAll;
			_gameData.hasSeenUpgrades = bool.Parse( node["HasSeenUpgrades"].InnerText ) || unlockAll;
			_gameData.hasEncounteredChest = bool.Parse( node["HasEncounteredChest"].InnerText ) || unlockAll;
			_gameData.tutorialsComplete = bool.Parse( node["TutorialsComplete"].InnerText ) || unlockAll;
		}
		
		node = dataNode.SelectSingleNode( "GamesPlayed" );
		
		if( node!=null )
		{
			_gameData.gamesPlayed = Mathf.Max( 0, int.Parse( node.InnerText ) );
		}
		
		_gameData.VerifyPurchases();
		
		return true;
	}
	
	XmlDocument LoadDefaultXml()
	{
		XmlDocument doc = new XmlDocument ();
		doc.LoadXml( ( Resources.Load("GameData/data") as TextAsset).text );
		
		return doc;
	}
	
	/// <summary>
	/// The string is taken after the explicit Flush, while the writers are still open.
	/// </summary>
	string GetXMLStringData( GameDataVO vo )
	{
		XmlDocument doc = FillXml( vo );
		
		using (StringWriter sw = new StringWriter())
		{
			using( XmlWriter xw = XmlWriter.Create(sw) )
			{
				doc.WriteTo( xw );
				xw.Flush();
				return sw.GetStringBuilder().ToString();
			}
		}
	}
	
	/// <summary>
	/// Builds the layout FillGameData reads: a Data root with PrimaryAccount, HighScores (holding
	/// the lifetime totals too), Purchases, Collectables, MaxHearts, Coins, Supers/Laser, Ammo,
	/// Tutorial and GamesPlayed. bool.ToString writes True or False, which bool.Parse reads back.
	/// </summary>
	XmlDocument FillXml ( GameDataVO vo )
	{
		XmlDocument doc = new XmlDocument();
		XmlNode docNode = doc.CreateNode( XmlNodeType.XmlDeclaration, string.Empty, string.Empty);
		doc.AppendChild( docNode );
		
		XmlElement rootNode = doc.CreateElement( string.Empty, "Data", string.Empty);
		doc.AppendChild( rootNode );
		
		XmlElement primaryAccountNode = doc.CreateElement( string.Empty, "PrimaryAccount", string.Empty);
		rootNode.AppendChild( primaryAccountNode );
		
		XmlAttribute xmlAttribute = doc.CreateAttribute( string.Empty, "id", string.Empty );
		xmlAttribute.InnerText = vo.primaryAccountID;
		primaryAccountNode.SetAttributeNode( xmlAttribute );
		
		XmlElement highScoreNode = doc.CreateElement( string.Empty, "HighScores", string.Empty);
		
		rootNode.AppendChild( highScoreNode );
		
		foreach( ScoreVO scoreVO in vo.highScores)
		{
			XmlElement xmlElement = doc.CreateElement( string.Empty, "HighScore", string.Empty);
			
			xmlAttribute = doc.CreateAttribute( string.Empty, "Name", string.Empty );
			xmlAttribute.InnerText = scoreVO.name;
			xmlElement.SetAttributeNode( xmlAttribute );
			
			xmlAttribute = doc.CreateAttribute( string.Empty, "Days", string.Empty );
			xmlAttribute.InnerText = scoreVO.days.ToString();
			xmlElement.SetAttributeNode( xmlAttribute );
			
			xmlElement.InnerText = scoreVO.score.ToString();
			
			highScoreNode.AppendChild( xmlElement );
		}
		
		XmlElement scoreNode = doc.CreateElement( string.Empty, "LifetimeScore", string.Empty);
		scoreNode.InnerText = vo.lifetimeScore.ToString();
		
		highScoreNode.AppendChild( scoreNode );
		
		scoreNode = doc.CreateElement( string.Empty, "LifetimeCoins", string.Empty);
		scoreNode.InnerText = vo.lifetimeCoins.ToString();
		
		highScoreNode.AppendChild( scoreNode );
		
		XmlElement purchasesNode = doc.CreateElement( string.Empty, "Purchases", string.Empty);
		
		rootNode.AppendChild( purchasesNode );
		
		XmlElement node = doc.CreateElement( string.Empty, "RemoveAds", string.Empty);
		node.InnerText = vo.removeAds.ToString();
		
		purchasesNode.AppendChild( node );
		
		node = doc.CreateElement( string.Empty, "DoubleCoins", string.Empty);
		node.InnerText = vo.doubleCoins.ToString();
		
		purchasesNode.AppendChild( node );
		
		node = doc.CreateElement( string.Empty, "AutoReload", string.Empty);
		node.InnerText = vo.autoReload.ToString();
		
		purchasesNode.AppendChild( node );
		
		node = doc.CreateElement( string.Empty, "MaxJohnny", string.Empty);
		node.InnerText = vo.maximumJohnny.ToString();
		
		purchasesNode.AppendChild( node );
		
		node = doc.CreateElement( string.Empty, "MaxSupers", string.Empty);
		node.InnerText = vo.maximumSupers.ToString();
		
		purchasesNode.AppendChild( node );
		
		node = doc.CreateElement( string.Empty, "KingOfSevenSeas", string.Empty);
		node.InnerText = vo.kingOfSevenSeas.ToString();
		
		purchasesNode.AppendChild( node );
		
		XmlElement collectablesNode = doc.CreateElement( string.Empty, "Collectables", string.Empty);
		
		rootNode.AppendChild( collectablesNode );
		
		int[] collection = vo.collection;
		// Writes one Sticky per array slot, including zero counts, with the slot index as its id.
		for( int i=0; i<collection.Length; i++ )
		{
			XmlElement xmlTreasureNode = doc.CreateElement( string.Empty, "Sticky", string.Empty);
			xmlTreasureNode.InnerText = collection[i].ToString();
			
			xmlAttribute = doc.CreateAttribute( string.Empty, "id", string.Empty );
			xmlAttribute.InnerText = i.ToString();
			xmlTreasureNode.SetAttributeNode( xmlAttribute );
			
			collectablesNode.AppendChild( xmlTreasureNode );
		}
		
		node = doc.CreateElement( string.Empty, "MaxHearts", string.Empty);
		node.InnerText = vo.maxHearts.ToString();
		
		rootNode.AppendChild( node );
		
		node = doc.CreateElement( string.Empty, "Coins", string.Empty);
		node.InnerText = vo.coins.ToString();
		
		rootNode.AppendChild( node );
		
		XmlElement supersNode = doc.CreateElement( string.Empty, "Supers", string.Empty);
		
		rootNode.AppendChild( supersNode );
		
		XmlElement laserNode = doc.CreateElement( string.Empty, "Laser", string.Empty);
		laserNode.InnerText = vo.superLaser.ToString();
		
		supersNode.AppendChild( laserNode );
		
		xmlAttribute = doc.CreateAttribute( string.Empty, "size", string.Empty );
		xmlAttribute.InnerText = vo.laserSize.ToString();
		laserNode.SetAttributeNode( xmlAttribute );
		
		xmlAttribute = doc.CreateAttribute( string.Empty, "duration", string.Empty );
		xmlAttribute.InnerText = vo.laserDuration.ToString();
		laserNode.SetAttributeNode( xmlAttribute );
		
		XmlElement ammoNode = doc.CreateElement( string.Empty, "Ammo", string.Empty);
		
		rootNode.AppendChild( ammoNode );
		
		xmlAttribute = doc.CreateAttribute( string.Empty, "level", string.Empty );
		xmlAttribute.InnerText = vo.ammoLevel.ToString();
		ammoNode.SetAttributeNode( xmlAttribute );
		
		XmlElement ammoDetailNode = doc.CreateElement( string.Empty, "Laser", string.Empty);
		ammoDetailNode.InnerText = vo.ammoLaser.ToString();
		
		ammoNode.AppendChild( ammoDetailNode );
		
		ammoDetailNode = doc.CreateElement( string.Empty, "Remote", string.Empty);
		ammoDetailNode.InnerText = vo.ammoRemote.ToString();
		
		ammoNode.AppendChild( ammoDetailNode );
		
		ammoDetailNode = doc.CreateElement( string.Empty, "Force", string.Empty);
		ammoDetailNode.InnerText = vo.ammoForce.ToString();
		
		ammoNode.AppendChild( ammoDetailNode );
		
		XmlElement tutorialNode = doc.CreateElement( string.Empty, "Tutorial", string.Empty);
		
		rootNode.AppendChild( tutorialNode );
		
		XmlElement tutNode = doc.CreateElement( string.Empty, "HasSaidFirstHello", string.Empty);
		tutNode.InnerText = vo.hasSaidFirstHello.ToString();
		
		tutorialNode.AppendChild( tutNode );
		
		tutNode = doc.CreateElement( string.Empty, "HasEnteredShop", string.Empty);
		tutNode.InnerText = vo.hasEnteredShop.ToString();
		
		tutorialNode.AppendChild( tutNode );
		
		tutNode = doc.CreateElement( string.Empty, "HasUpgradedHearts", string.Empty);
		tutNode.InnerText = vo.hasUpgradedHearts.ToString();
		
		tutorialNode.AppendChild( tutNode );
		
		tutNode = doc.CreateElement( string.Empty, "HasSoldTreasure", string.Empty);
		tutNode.InnerText = vo.hasSoldTreasure.ToString();
		
		tutorialNode.AppendChild( tutNode );
		
		tutNode = doc.CreateElement( string.Empty, "HasSeenSupers", string.Empty);
		tutNode.InnerText = vo.hasSeenSupers.ToString();
		
		tutorialNode.AppendChild( tutNode );
		
		tutNode = doc.CreateElement( string.Empty, "HasSeenUpgrades", string.Empty);
		tutNode.InnerText = vo.hasSeenUpgrades.ToString();
		
		tutorialNode.AppendChild( tutNode );
		
		tutNode = doc.CreateElement( string.Empty, "HasEncounteredChest", string.Empty);
		tutNode.InnerText = vo.hasEncounteredChest.ToString();
		
		tutorialNode.AppendChild( tutNode );
		
		tutNode = doc.CreateElement( string.Empty, "TutorialsComplete", string.Empty);
		tutNode.InnerText = vo.tutorialsComplete.ToString();
		
		tutorialNode.AppendChild( tutNode );
		
		node = doc.CreateElement( string.Empty, "GamesPlayed", string.Empty);
		node.InnerText = vo.gamesPlayed.ToString();
		
		rootNode.AppendChild( node );
		
		return doc;
	}
	
	/// <summary>
	/// The UTF-8 bytes of the 32-character key string form the key. ECB uses no IV, so equal
	/// plaintexts give equal ciphertexts. PKCS7 pads to the 16-byte block: 100 bytes of XML become
	/// 112 bytes, which is 152 base64 characters.
	/// </summary>
	public static string Encrypt(string toEncrypt)
	{
		byte[] keyArray = System.Text.UTF8Encoding.UTF8.GetBytes(key);
		// 256-AES key

		byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		ICryptoTransform cTransform = rDel.CreateEncryptor();

		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0,  toEncryptArray.Length);
		return Convert.ToBase64String(resultArray, 0, resultArray.Length);
	}

	/// <summary>
	/// Reverses Encrypt with the same key, mode and padding. Invalid base64 throws FormatException,
	/// and damaged data or a different key usually fails the padding check with
	/// CryptographicException. LoadData catches both.
	/// </summary>
	public static string Decrypt(string toDecrypt)
	{
		byte[] keyArray = UTF8Encoding.UTF8.GetBytes(key);
		// AES-256 key

		byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);

		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;

		ICryptoTransform cTransform = rDel.CreateDecryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

		return UTF8Encoding.UTF8.GetString(resultArray);
	}
}
