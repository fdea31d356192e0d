/*
 * Static class in the Models namespace that declares no members.
 */
namespace zalvono.Models;

public static class DataInfo
{
}
