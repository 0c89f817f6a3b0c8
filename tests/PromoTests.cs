using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PromoTests : World
{
	// The promo button of a menu: RawImage and Promo, with the default picture in Resources; pressed
	// once done() holds.
	static Promo Run(Func<Promo, bool> done)
	{
		// Host is reset on each call while the proxy and the listener, kept outside Host, stay in
		// place.
		Host.Reset();
		Host.AddResource("DefaultPromoPic", new Texture2D(1, 1));
		Promo p = null;
		Host.Build(() =>
		{
			p = new GameObject("promo", typeof(RectTransform), typeof(RawImage)).AddComponent<Promo>();
			(p.defaultMarketUrl, p.defaultAdNetwork) = ("https://default.example/", "none");
		});
		var end = DateTime.Now.AddSeconds(10);
		// The sleep gives background web requests time; the deadline ends the loop even if done
		// never holds, leaving the asserts to fail.
		do { Host.Frame(); Thread.Sleep(5); } while (!done(p) && DateTime.Now < end);
		Ui.Press("promo");
		return p;
	}

	static Texture Pic(Promo p) { return p.GetComponent<RawImage>().texture; }

	/// <summary>
	/// Static so the listener task reads the value the test set before each Run.
	/// </summary>
	static string reply;

	[Fact]
	public void promo_takes_the_server_config_or_keeps_its_defaults()
	{
		// No promo server answers: its requests go to a closed port on this machine.
		WWW.proxy = new WebProxy("http://127.0.0.1:9");
		var p = Run(x => x.CurrentAdNetwork == "none");
		Assert.Equal(("https://default.example/", "0", false), (p.AutoPromoMarketUrl, p.ModeAgressif, p.hasNetwork));
		Assert.Same(Resources.Load("DefaultPromoPic"), Pic(p));
		Assert.Equal(new[] { "https://default.example/" }, Application.openedURLs);

		// A small HTTP proxy on this machine: the reply for the promo server, "PNG" for anything else.
		var l = new TcpListener(IPAddress.Loopback, 0);
		// Port 0 lets the system pick a free port, which the next line reads back.
		l.Start();
		WWW.proxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port);
		Task.Run(() =>
		{
			// The loop only ends when l.Stop in the finally block makes AcceptTcpClient throw.
			while (true)
				using (var c = l.AcceptTcpClient())
				{
					var s = c.GetStream();
					var buf = new byte[4096];
					// The request is taken from a single Read of at most 4096 bytes.
					var req = Encoding.ASCII.GetString(buf, 0, s.Read(buf, 0, buf.Length));
					// Requests whose text contains "_call.php" get the configured reply; the
					// picture download gets "PNG".
					var body = Encoding.ASCII.GetBytes(req.Contains("_call.php") ? reply : "PNG");
					// Content-Length and Connection: close let the client read the body and end.
					s.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nConnection: close\r\nContent-Length: " + body.Length + "\r\n\r\n"));
					s.Write(body);
				}
		});
		try
		{
			// Fields are split by "###"; the asserts take the second as the market address, the
			// fourth as the ad network and the fifth as ModeAgressif.
			reply = "x###https://market.example/app###pic.example/p.png###admob###1";
			// Waits until the default picture is replaced by a downloaded texture with encoded
			// bytes.
			p = Run(x => Pic(x) is Texture2D t && t.encoded != null);
			Assert.Equal(("https://market.example/app", "admob", "1", true), (p.AutoPromoMarketUrl, p.CurrentAdNetwork, p.ModeAgressif, p.hasNetwork));
			Assert.Equal("PNG", Encoding.ASCII.GetString(((Texture2D)Pic(p)).encoded));
			Assert.Equal(new[] { "https://market.example/app" }, Application.openedURLs);

			reply = "x###market://app###pic.example/p.png###admob###2";
			p = Run(x => x.ModeAgressif == "2");
			// A market scheme address is expected to be rewritten to a web store address.
			Assert.StartsWith("https://play.google.com/", p.AutoPromoMarketUrl);
		}
		finally { WWW.proxy = null; l.Stop(); }
	}
}
