/*
 * Holds a command code and JSON text that Parse deserializes into any type.
 */
using UnityEngine;

public class JsonMessage
{
	public T Parse<T>()
	{
		return JsonUtility.FromJson<T>(this.strMsg);
	}

	public ClientProto.command iCmd;

	public string strMsg;
}
