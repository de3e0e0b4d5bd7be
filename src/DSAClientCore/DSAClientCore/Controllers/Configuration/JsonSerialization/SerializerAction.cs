/*
 * Which way a JSON serializer step runs: deserialize or serialize.
 */
namespace DSAClientCore.Controllers.Configuration.JsonSerialization
{
	public enum SerializerAction
	{ Deserialize, Serialize }
}
