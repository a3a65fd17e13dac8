// Saving and loading progress (jobs.md §6 P1–P3, §1 B6): an encrypted file under the data folder, bound to the
// device's account.
using System.IO;
using Xunit;

/// <summary>
/// Checks the save file data.txt in a Play's data folder: a test quits one Play to write it, may
/// alter the file, then launches a new Play on the same folder and reads Play.Saved.
/// SaveLoadManager's Decrypt and Encrypt let tests read and rewrite the stored XML.
/// </summary>
public class SaveTests
{
	static string SaveFile(Play play)
	{
		return Path.Combine(play.Data, "data.txt");
	}

	[Fact]
	public void ANewPlayerStartsFromTheDefaultSave()
	{
		var play = new Play();
		play.Do("wait 300");
		// Waiting alone writes no file, so the values come from the defaults: no coins, two
		// hearts, and -1 for a treasure never seen.
		Assert.False(File.Exists(SaveFile(play)));
		Assert.Equal(0, Play.Saved.coins);
		Assert.Equal(2, Play.Saved.maxHearts);
		Assert.False(Play.Saved.tutorialsComplete);
		Assert.Equal(-1, Play.Saved.GetCollectionCount(0));
	}

	[Fact]
	public void QuittingSavesProgressEncryptedAndTheNextLaunchReadsItBack()
	{
		var play = new Play();
		play.Do("wait 300");
		Play.Saved.coins = 1234;
		Play.Saved.AddToCollection(7, 2);
		Play.Saved.superLaser = true;
		Play.Saved.SetScore(0, new ScoreVO("JOHNNY", 5000, 3));
		play.Do("quit");
		string stored = File.ReadAllText(SaveFile(play));
		Assert.DoesNotContain("<Coins>", stored);
		Assert.Contains("<Coins>1234</Coins>", SaveLoadManager.Decrypt(stored));

		new Play(play.Data).Do("wait 1");
		GameDataVO data = Play.Saved;
		Assert.Equal(1234, data.coins);
		Assert.Equal(2, data.GetCollectionCount(7));
		Assert.True(data.superLaser);
		Assert.Equal(5000, data.highScores[0].score);
		Assert.Equal("JOHNNY", data.highScores[0].name);
	}

	[Fact]
	public void ASaveFromAnotherAccountIsNotLoaded()
	{
		var play = new Play();
		play.Do("wait 300");
		Play.Saved.coins = 1234;
		play.Do("quit");
		string xml = SaveLoadManager.Decrypt(File.ReadAllText(SaveFile(play)));
		string mine = "id=\"" + Play.Saved.primaryAccountID + "\"";
		Assert.Contains(mine, xml);
		// Re-encrypting the XML with only the account id changed keeps the file readable, so the
		// load is refused on the id alone and coins stay at zero.
		File.WriteAllText(SaveFile(play), SaveLoadManager.Encrypt(xml.Replace(mine, "id=\"someone.else\"")));
		new Play(play.Data).Do("wait 1");
		Assert.Equal(0, Play.Saved.coins);
	}

	[Fact]
	public void ADamagedSaveFallsBackToTheDefaults()
	{
		var play = new Play();
		play.Do("wait 300");
		Play.Saved.coins = 1234;
		play.Do("quit");
		File.WriteAllText(SaveFile(play), "not a save");
		var next = new Play(play.Data);
		next.Do("wait 1");
		Assert.Equal(0, Play.Saved.coins);
		Assert.Equal(2, Play.Saved.maxHearts);
		// The next save replaces the damaged file.
		Play.Saved.coins = 5;
		// Reload quits, which writes the save, then launches again; reading back 5 coins shows the
		// new save replaced the damaged file.
		Assert.Equal(5, next.Reload().coins);
	}
}
