/*
 * Shares DateTime.MinValue through a static field that is not readonly.
 */
using System;
using CBFS_Filter;

class GlobalObjects{
    public static DateTime NullDateTime = DateTime.MinValue;
}
