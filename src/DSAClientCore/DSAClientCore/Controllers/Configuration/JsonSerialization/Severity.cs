/*
 * Severity of a serializer message, from Information (0) to Error (2).
 */
namespace DSAClientCore.Controllers.Configuration.JsonSerialization
{
	public enum Severity
	{ Information, Warning, Error }
}
