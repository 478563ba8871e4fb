using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RulesTests
{
    /// <summary>LoginManager's choice for an app id: (store product prefix, a skin of the group, store 2).</summary>
    static Tuple<string, bool, bool, bool> Package(string id)
    {
        FieldInfo chosen = typeof(LoginManager).GetField("_packageNameIndex", BindingFlags.Static | BindingFlags.NonPublic);
        Environment.SetEnvironmentVariable("UNITY_APPLICATION_IDENTIFIER", id);
        chosen.SetValue(null, Enum.ToObject(chosen.FieldType, int.MinValue));
        try
        {
            LoginManager login = LoginManager.GetInstance();
            login.Init();
            return Tuple.Create(login.GetProductIdsPrefixByPackageId, login.IsNameInPackageName, LoginManager.IsSkin5, (bool)typeof(LoginManager).GetProperty("IsUseStore2", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(login));
        }
        finally
        {
            Environment.SetEnvironmentVariable("UNITY_APPLICATION_IDENTIFIER", null);
            chosen.SetValue(null, Enum.ToObject(chosen.FieldType, int.MinValue));
            LoginManager.GetInstance().Init();
        }
    }

    // The app id picks the skin group, whose first id prefixes the store's products; the normal,
    // live and unknown ids have no group, and an unknown one sells as the normal app.
    [Fact]
    public void TheAppIdChoosesTheSkinAndTheStorePrefix()
    {
        EngineLoop.Reset();
        Assert.Equal(Tuple.Create("com.psnwer.nsp", false, false, false), Package("com.psnwer.nsp"));
        Assert.Equal(Tuple.Create("com.CalriTia.THGameLive", false, false, false), Package("com.CalriTia.THGameLive"));
        Assert.Equal(Tuple.Create("com.psnwer.nsp", false, false, false), Package("com.other.app"));
        Assert.Equal(Tuple.Create("com.cjscm.bcwo", true, false, false), Package("com.hunsan.pr"));
        Assert.Equal(Tuple.Create("com.tangkas.eig", true, true, false), Package("com.tangkas.eig2"));
        Assert.Equal(Tuple.Create("com.wtca.gctw", true, false, true), Package("com.wtca.gctw2"));
    }

    // A server reason is a language key's number, shown in the player's language; "0" and an
    // empty reason show nothing, and any other text is shown as it is.
    [Fact]
    public void AReasonIsALanguageKeyOrItsOwnText()
    {
        EngineLoop.Reset();
        PlayerPrefs.SetString(GameConfig.LANGUAGE_TAG, "EN");
        LocManager.GetInstance().Init();
        Assert.Equal("KEY_BANK_DEPOSIT_DEPOSITAMOUNT", GameManager.GetLocalTextByReason(((int)enLanguage.KEY_BANK_DEPOSIT_DEPOSITAMOUNT).ToString()));
        Assert.Equal("", GameManager.GetLocalTextByReason("0"));
        Assert.Equal("", GameManager.GetLocalTextByReason(null));
        Assert.Equal("account busy", GameManager.GetLocalTextByReason("account busy"));
    }

    // Amounts show in full with separators, or shortened at a thousand, a million and a billion:
    // to two decimals, to whole units cut down, or to at most four characters.
    [Fact]
    public void AmountsAreSeparatedOrShortened()
    {
        Assert.Equal("1,234,567", 1234567L.GetThousandsSeparator());
        Assert.Equal(new[] { "999", "1.23k", "2k", "1.23m", "3b", "-5000" },
            new[] { MoneyConvert.GetKg(999L), MoneyConvert.GetKg(1234L), MoneyConvert.GetKg(2000L), MoneyConvert.GetKg(1234567L), MoneyConvert.GetKg(3000000000L), MoneyConvert.GetKg(-5000L) });
        Assert.Equal(new[] { "1k", "1m" }, new[] { MoneyConvert.GetKgNoDecimal(1999L), MoneyConvert.GetKgNoDecimal(1999999L) });
        Assert.Equal(new[] { "1.2k", "12k", "123k", "1.5b" },
            new[] { MoneyConvert.GetKgMostLength4(1234), MoneyConvert.GetKgMostLength4(12345), MoneyConvert.GetKgMostLength4(123456), MoneyConvert.GetKgMostLength4(1500000000) });
    }
}
