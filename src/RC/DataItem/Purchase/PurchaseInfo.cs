namespace RC.DataItem.Purchase
{
    /// <summary>
    /// A shop item that is bought through a purchase flow (value of CoreDataShop.Purchases).
    /// </summary>
    public abstract class PurchaseInfo
    {
        /// <summary> Starts the purchase flow of this item. </summary>
        public abstract void PurchaseAction();
    }
}
