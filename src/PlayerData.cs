// Classe para salvar os dados do jogador na hora do registro
public class PlayerData {
	public string name, email, passwd;

	public PlayerData() {
		name = string.Empty;
		email = string.Empty;
		passwd = string.Empty;
	}

	public bool IsFilled () {
		// All three fields must have non-whitespace content; email is set empty when invalid, so a
		// bad address also fails this.
		return (this.name.Trim() != string.Empty && this.email != null && this.email.Trim() != string.Empty && this.passwd.Trim() != string.Empty);
	}
}
