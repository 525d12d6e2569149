/*
 * Pairs a school name with an integer value, both set by the constructor.
 */
using UnityEngine;

public class SchoolMagic {
	public string Name = string.Empty;
	public int Value;
	public SchoolMagic(string name, int value){
		Name = name;
		Value = value;
	}
}
