/// <summary>
/// Pooled like Ege1Script, whose ResetStatusEnemy it uses.
/// </summary>
public class Ege3Script : Ege1Script {
}
