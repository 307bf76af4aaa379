/*
 * Combines two numeric parameters with one arithmetic operator and stores the result under a new
 * parameter name. The operands are removed unless they are to be kept, and nothing happens unless
 * both operand keys are present.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class AnalyticsParameterMathParser : AbstractAnalyticsEventParser {
	private string _parameterName;
	private string _leftOperandParameterKey;
	private string _rightOperandParameterKey;
	private Operator _operator;
	private bool _keepOriginalOperands;
	
	public AnalyticsParameterMathParser(string parameterName, string leftOperandParameterKey, string rightOperandParameterKey, Operator operatorIn = Operator.ADD, bool keepOriginalOperands = false) {
		_parameterName = parameterName;
		_leftOperandParameterKey = leftOperandParameterKey;
		_rightOperandParameterKey = rightOperandParameterKey;
		_operator = operatorIn;
		_keepOriginalOperands = keepOriginalOperands;
	}
	
	public override Dictionary<string, string> ParseParameters(BaseEvent evt, Dictionary<string, string> parameters) {
		if(parameters.ContainsKey(_leftOperandParameterKey) && parameters.ContainsKey(_rightOperandParameterKey)) {
			float result = 0;
			// Convert.ToSingle throws a FormatException for text that is not a number, so both
			// operands must hold numeric strings.
			float left = Convert.ToSingle(parameters[_leftOperandParameterKey]);
			float right = Convert.ToSingle(parameters[_rightOperandParameterKey]);
			
			switch(_operator) {
			case Operator.ADD:
				result = left + right;
				break;
				
			case Operator.SUBTRACT:
				result = left - right;
				break;
				
			case Operator.DIVIDE:
				// Division by zero leaves the result at 0 rather than producing infinity.
				if(right != 0) {
					result = left / right;
				}
				break;
				
			case Operator.MULTIPLY:
				result = left * right;
				break;
			}
			
			// Operands are removed before the result is written, so a result name equal to an
			// operand key keeps the result. Example: left "10", right "4" and SUBTRACT give "6".
			if(!_keepOriginalOperands) {
				parameters.Remove(_leftOperandParameterKey);
				parameters.Remove(_rightOperandParameterKey);
			}

			parameters[_parameterName] = result.ToString();
		}
		return base.ParseParameters(evt, parameters);
	}
}
