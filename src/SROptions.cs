/*
 * Exposes debug actions and toggles through one shared SROptions instance: its methods erase the
 * profile, set a PlayerPrefs flag, show an interstitial ad, grant currency and change saga energy
 * and level. Nested attributes carry range, step, sort order and display-name metadata for
 * properties and methods, and Category attributes group the members. Listeners subscribe to
 * PropertyChanged and are told a property name when OnPropertyChanged is called; the
 * auto-properties here never call it themselves.
 */
using System;
using System.ComponentModel;
using Selrolor.WelnoNex;

public class SROptions
{
  [AttributeUsage(AttributeTargets.Property)]
  public sealed class NumberRangeAttribute : Attribute
  {
    public readonly double Max;
    public readonly double Min;

    public NumberRangeAttribute(double min, double max)
    {
      Min = min;
      Max = max;
    }
  }

  [AttributeUsage(AttributeTargets.Property)]
  public sealed class IncrementAttribute : Attribute
  {
    public readonly double Increment;

    public IncrementAttribute(double increment)
    {
      Increment = increment;
    }
  }

  [AttributeUsage(AttributeTargets.Property|AttributeTargets.Method)]
  public sealed class SortAttribute : Attribute
  {
    public readonly int SortPriority;

    public SortAttribute(int priority)
    {
      SortPriority = priority;
    }
  }

  [AttributeUsage(AttributeTargets.Property|AttributeTargets.Method)]
  public sealed class DisplayNameAttribute : Attribute
  {
    public readonly string Name;

    public DisplayNameAttribute(string name)
    {
      Name = name;
    }
  }

  [Category("Debug")]
  public void EraseProfileAndExit()
  {
    // The method only creates a host GameObject with DebugProfileEraser attached; any further work
    // happens in that component.
    UnityEngine.GameObject eraser = new UnityEngine.GameObject();
    eraser.AddComponent<DebugProfileEraser>();
  }

  [Category("Debug")]
  public void SetNewRacketPlayerPrefsFlag()
  {
    PlayerPrefsExtras.SetBool("NewRacketNotificationIsActive", true);
  }

  [Category("Debug")]
  public bool AiAlwaysMisses { get; set; }

  [Category("Debug")]
  public bool PvpUnlocked { get; set; }

  [Category("Debug")]
  public bool TournamentUnlocked { get; set; }

  [Category("AdInCube")]
  public void ShowAd()
  {
    // Shows the interstitial only when it reports ready; otherwise it logs an error and shows
    // nothing.
    if (AdinCube.Interstitial.IsReady())
    {
      AdinCube.Interstitial.Show();
    }
    else
    {
      UnityEngine.Debug.LogError("AdinCube Interstitial Ad isn't ready yet!");
    }
  }

  public void AddSoftCurrency()
  {
    // Grants 50000 units of soft currency; the two trailing arguments are passed as null, as in
    // AddHardCurrency.
    UserDataManager.Instance.InventoryManager.AddItem(CurrencyHelper.SoftCurrency, 50000u, null, null);
  }

  public void AddHardCurrency()
  {
    UserDataManager.Instance.InventoryManager.AddItem(CurrencyHelper.HardCurrency, 50000u, null, null);
  }

  [Category("Saga")]
  public void LevelUp()
  {
    UserDataManager.Instance.ProfileManager.UserProfile.LevelUp();
  }

  [Category("Saga")]
  public void RefillEnergy()
  {
    UserDataManager.Instance.ProfileManager.UserProfile.RefillSagaMapEnergy(4);
  }

  [Category("Saga")]
  public void UseEnergy()
  {
    UserDataManager.Instance.ProfileManager.UserProfile.UseSagaMapEnergy();
  }

  [Category("Saga")]
  public void ResetInfiniteEnergy()
  {
    // Sets the stored infinite-energy time to DateTime.MinValue, the earliest value DateTime can
    // hold.
    UserDataManager.Instance.ProfileManager.UserProfile.SagaMapInfiniteEnergyTime = DateTime.MinValue;
  }

  public static SROptions Current
  {
    get { return _current; }
  }

  /// <summary>
  /// Created once when the class is initialised; Current returns this same instance every time.
  /// </summary>
  private static readonly SROptions _current = new SROptions();
	
  public event SROptionsPropertyChanged PropertyChanged;
	
  public void OnPropertyChanged(string propertyName)
  {
    // The null check skips raising the event when nobody has subscribed.
    if (PropertyChanged != null)
    {
      PropertyChanged(this, propertyName);
    }
  }
}
