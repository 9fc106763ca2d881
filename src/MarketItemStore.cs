using System.Collections.Generic;

public class MarketItemStore
{
    public static List<AccountView> Items = new ();
    
    
    public static void AddItems(List<AccountView> accounts)
    {
        Items.AddRange(accounts);
    }
    public static void RemoveItems(List<AccountView> accounts)
    {
        Items.RemoveAll(accounts.Contains);
    }
    
    
}
