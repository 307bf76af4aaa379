/// <summary>
/// Names the four arithmetic operations: add, subtract, multiply and divide.
/// </summary>
public enum Operator {
	ADD,
	SUBTRACT,
	MULTIPLY,
	DIVIDE
}
