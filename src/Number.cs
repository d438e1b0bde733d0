/*
 * Formats large doubles for the UI with unit words at powers of 10,000 (10^4, 10^8, 10^12, 10^16),
 * using the largest unit the value reaches. NumberChange_2 shows whole counts of the top two units
 * and NumberChange shows the top unit with one decimal. Values under 10,000 appear as a rounded
 * whole number.
 */
using UnityEngine;

public class Number : MonoBehaviour {
	/// <summary>
	/// Example: 123456789 reaches 10^8, so number1 = 1 and number2 = 23456789 / 10^4 truncated =
	/// 2345. The result is 1, the 10^8 word, 2345 and the 10^4 word, and digits below the second
	/// unit are dropped.
	/// </summary>
	public string NumberChange_2 (double originalNumber) {
		double mul1 = 10000000000000000;
		double mul2 = 1000000000000;
		double mul3 = 100000000;
		double mul4 = 10000;
		double number1;
		double number2;

		string stringNumber;
		if (originalNumber >= mul1) {
			number1 = (int)(originalNumber / mul1);
			number2 = (int)((originalNumber - number1 * mul1) / mul2);
			stringNumber = number1 + "경" + number2 + "조";
		} else if (originalNumber < mul1 && originalNumber >= mul2) {
			number1 = (int)(originalNumber / mul2);
			number2 = (int)((originalNumber - number1 * mul2) / mul3);
			stringNumber = number1 + "조" + number2 + "억";
		} else if (originalNumber < mul2 && originalNumber >= mul3) {
			number1 = (int)(originalNumber / mul3);
			number2 = (int)((originalNumber - number1 * mul3) / mul4);
			stringNumber = number1 + "억" + number2 + "만";
		} else if(originalNumber < mul3 && originalNumber >= mul4){
			number1 = (int)(originalNumber / mul4);
			number2 = (int)(originalNumber - number1 * mul4);
			stringNumber = number1 + "만" + number2;
		} else {
			number1 = originalNumber;
			stringNumber = number1.ToString ("F0");
		}

		return stringNumber;
	}

	/// <summary>
	/// Example: 123456789 / 10^8 = 1.23..., and F1 formats it as 1.2 followed by the 10^8 word.
	/// </summary>
	public string NumberChange( double originalNumber) {
		double mul1 = 10000000000000000;
		double mul2 = 1000000000000;
		double mul3 = 100000000;
		double mul4 = 10000;
		double number1;
		
		string stringNumber;
		if (originalNumber >= mul1) {
			number1 = originalNumber / mul1;
			stringNumber = number1.ToString ("F1") + "경";
		} else if (originalNumber < mul1 && originalNumber >= mul2) {
			number1 = originalNumber / mul2;
			stringNumber = number1.ToString ("F1") + "조";
		} else if (originalNumber < mul2 && originalNumber >= mul3) {
			number1 = originalNumber / mul3;
			stringNumber = number1.ToString ("F1") + "억";
		} else if(originalNumber < mul3 && originalNumber >= mul4){
			number1 = originalNumber / mul4;
			stringNumber = number1.ToString ("F1") + "만";
		} else {
			number1 = originalNumber;
			stringNumber = number1.ToString ("F0");
		}
		return stringNumber;
	}

}
