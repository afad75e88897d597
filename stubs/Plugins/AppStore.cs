// Stand-in for the app store's in-app purchases: answers unpaid unless a test turned paid answers on.
using System;

public static class AppStore
{
    static bool paid;
    public static string lastProduct;

    public static void AnswerPaidForTests(bool answer) { paid = answer; }

    public static void Buy(string productId, Action<bool> done)
    {
        lastProduct = productId;
        done(paid);
    }
}
