namespace WelroTro.Data.Shop
{
    /// <summary>
    /// Price of a good: currency and amount (money in yuan).
    /// </summary>
    public class SpendData
    {
        public SpendType Types;
        public float Value;
    }
}
