/*
 * Component with empty Start and Update methods and no behaviour of its own.
 */
using UnityEngine;

public class UnderTestMode : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{

	}
}
