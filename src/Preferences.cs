namespace Droga_Krzyzowa
{
    /// <summary>
    /// Int values kept between runs, through Xamarin.Essentials.Preferences.
    /// </summary>
    public class Preferences
    {
        public int LoadPreferencesInt(string key)
        {
            return Xamarin.Essentials.Preferences.Get(key, 0);
        }

        public void SavePreferencesInt(string key, int value)
        {
            Xamarin.Essentials.Preferences.Set(key, value);
        }
    }
}
