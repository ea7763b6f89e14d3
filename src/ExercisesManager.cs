// Gerenciador das cenas de exercícios; scenario dá nome aos dados das capas.
public class ExercisesManager : BaseManager {
	public string scenario;
}
