/*
 * Holds a command id and raw JSON text that Parse deserializes on demand.
 */
using UnityEngine;

public class JsonMessage
{
	public ClientProto.command iCmd;
	public string strMsg;

	public JsonMessage()
	{
	}

	public T Parse<T>()
	{
		return JsonUtility.FromJson<T>(strMsg);
	}
}
