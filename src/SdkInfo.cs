/*
 * Holds no data yet; it is serialized as an empty object.
 */
using System;

[Serializable]
public class SdkInfo
{
}
