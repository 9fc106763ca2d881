using System;

public class PriceMath
{
    /// <summary>
    /// Moves a market price down by the given number of price steps. A step is 50 up to 1,000,
    /// 100 up to 10,000, 250 up to 50,000, 500 up to 100,000 and 1,000 above; the lowest price is
    /// 150. For example 1,000 goes to 950 and 10,100 to 10,000.
    /// </summary>
    public static int StepDown(int price, int steps)
    {
        for (int i = 0; i < steps; i++)
        {
            int step = price <= 1000 ? 50 : price <= 10000 ? 100 : price <= 50000 ? 250 : price <= 100000 ? 500 : 1000;
            price -= step;
        }
        return Math.Max(price, 150);
    }
}
