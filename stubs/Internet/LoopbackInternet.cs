// Stand-in for the internet that GameController.HasConnection reaches (it opens a web page): a
// small HTTP server on the loopback address that answers every request with 200 OK. Ligar()
// starts it and points the process's default web proxy at it, so the check succeeds without
// leaving the machine; Desligar() points the proxy at a closed loopback port, so it fails.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class LoopbackInternet
{
	static TcpListener servidor;

	public static void Ligar()
	{
		if (servidor == null)
		{
			servidor = new TcpListener(IPAddress.Loopback, 0);
			servidor.Start();
			new Thread(Atender) { IsBackground = true }.Start();
		}
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)servidor.LocalEndpoint).Port);
	}

	public static void Desligar()
	{
		TcpListener fechado = new TcpListener(IPAddress.Loopback, 0);
		fechado.Start();
		int porta = ((IPEndPoint)fechado.LocalEndpoint).Port;
		fechado.Stop();
		WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + porta);
	}

	static void Atender()
	{
		while (true)
		{
			using (TcpClient cliente = servidor.AcceptTcpClient())
			{
				NetworkStream s = cliente.GetStream();
				byte[] buf = new byte[8192];
				string pedido = "";
				while (!pedido.Contains("\r\n\r\n"))
				{
					int n = s.Read(buf, 0, buf.Length);
					if (n <= 0) break;
					pedido += Encoding.ASCII.GetString(buf, 0, n);
				}
				byte[] resposta = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/html\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
				s.Write(resposta, 0, resposta.Length);
			}
		}
	}
}
