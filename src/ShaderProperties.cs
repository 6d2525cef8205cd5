/*
 * Serializable holder for a shader property name and its normal flag.
 */
using UnityEngine;

[System.Serializable]
public class ShaderProperties {

	public bool markAsNormal;
	public string propertyName;
	
	public ShaderProperties(bool normal, string name){
		markAsNormal = normal;
		propertyName = name;
	}
}
