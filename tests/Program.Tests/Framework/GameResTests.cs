using FenbeNex;
using UnityEngine;
using Xunit;

public class GameResTests
{
    // The shipped language table answers each key with its own name; a table without a data file
    // loads empty.
    [Fact]
    public void LoadDataReadsTheTableFromResourcesAndAnAbsentOneEmpty()
    {
        EngineLoop.Reset();
        GameRes.GetInstance().LoadData<Language, LanguageItem>("language", false, false);
        GameRes.GetInstance().LoadData<DominoSound, DominoSoundItem>("Domino99Sound", false, false);

        LanguageItem row = GameRes.GetInstance().GetData<LanguageItem>().Find(x => x.mID == (int)enLanguage.KEY_LOGIN_USENAMENULL);
        Assert.Equal("KEY_LOGIN_USENAMENULL", row.enValue);
        Assert.Equal("KEY_LOGIN_USENAMENULL", row.thValue);
        Assert.Empty(GameRes.GetInstance().GetData<DominoSoundItem>());
    }
}
