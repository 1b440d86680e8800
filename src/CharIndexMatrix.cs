/*
 * Maps each lowercase letter a to z to an index from 0 to 3, and GetMatrix builds a new dictionary
 * on each call.
 */
using System.Collections.Generic;
public class CharIndexMatrix{

	public static Dictionary<string,int> GetMatrix(){
		return new Dictionary<string,int>{{"a",0},{"b",1},{"c",2},{"d",3},{"e",2},{"f",3},{"g",3},{"h",1},{"i",3},{"j",3},{"k",3},{"l",3},{"m",3},{"n",3},{"o",3},{"p",3},{"q",3},{"r",3},{"s",3},{"t",0},{"u",3},{"v",3},{"w",3},{"x",3},{"y",3},{"z",3}};
	}
}
