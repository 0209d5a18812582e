namespace com.jalvaria.core.entities.item
{
    /// <summary>
    /// Reasons an item was obtained; GIFT is zero, the default value.
    /// </summary>
    public enum ItemReason {GIFT,JALVARIA2_GIFT,REGISTERED,LOOTED,BOUGHT,EXTRA_VISITED,FOUND,EXTRA_DOWNLOADED}
    
}
