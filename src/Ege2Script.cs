/// <summary>
/// Pooled like Ege1Script, whose ResetStatusEnemy it uses.
/// </summary>
public class Ege2Script : Ege1Script {
}
