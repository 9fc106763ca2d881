using System.Collections.Generic;

public class MarketItemStore
{
    public static List<AccountView> Items = new ();
    
    
    public static void AddItems(List<AccountView> defIds)
    {
        Items.AddRange(defIds);
    }
    public static void RemoveItems(List<AccountView> defIds)
    {
        Items.RemoveAll(defIds.Contains);
    }
    
    
}
