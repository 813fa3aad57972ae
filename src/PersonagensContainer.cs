/*
 * Loads the character table from an XML text asset under Resources. The ColecaoPersonagens root
 * holds a Personagens list, and each Personagem entry maps onto Personagem_Individual fields by
 * the element and attribute names given. Each call builds a new container.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using UnityEngine;

public class Personagem_Individual
{	
	[XmlAttribute("Nome")]
	public string nome;
	[XmlElement("level")]
	public int level;
	[XmlElement("GPS")]
	public float GPS;
	[XmlElement("Diamante")]
	public int valor_diamantes;
	[XmlElement("CustoInicial")]
	public long custoInicial;
	[XmlElement("Definicao")]
	public string definicao;
	[XmlElement("caminho_Animator")]
	public string caminho_Animator;
	[XmlElement("caminho_Sprite")]
	public string caminho_Sprite;
	[XmlElement("caminho_Audio")]
	public string caminho_Audio;
}

[XmlRoot("ColecaoPersonagens")]
public class PersonagensContainer
{
	[XmlArray("Personagens"),XmlArrayItem("Personagem")]
	public List<Personagem_Individual> listaPersonagens = new List<Personagem_Individual>();
	/// <summary>
	/// Static, so XmlSerializer neither reads nor writes it.
	/// </summary>
	[XmlArrayItem("NumeroPersonagens")]
	static int numeroPersonagens;

	public static PersonagensContainer CarregarPersonagem(string caminho)
	{
		// Resources.Load takes a path relative to a Resources folder, without file extension.
		TextAsset _xml = Resources.Load<TextAsset>(caminho);
		XmlSerializer serializer = new XmlSerializer(typeof(PersonagensContainer));
		StringReader reader = new StringReader(_xml.text);
		PersonagensContainer personagens = serializer.Deserialize(reader) as PersonagensContainer;
		reader.Close();
		return personagens;
	}

	public List<Personagem_Individual> GetListaPerso()
	{
		return listaPersonagens;
	}
}
