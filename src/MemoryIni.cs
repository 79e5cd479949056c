namespace BelneLia.Visualisation.Controls.Dialogs
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Reflection;
	using System.Text;

	/// <summary>
	/// Representation of an ini file in memory.
	/// </summary>
	public class MemoryIni : Dictionary<string, INISection>
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the MemoryIni class, with a specific filename.
		/// </summary>
		/// <param name="fileName">The full path and filename of the Initialisation file.</param>
		public MemoryIni(string fileName)
		{
			using (var reader = new StreamReader(fileName))
			{
				Read(reader);
			}
		}

		/// <summary>
		/// Initializes a new instance of the MemoryIni class, with a standard stream.
		/// </summary>
		/// <param name="stream">A stream containing an ini file.</param>
		public MemoryIni(Stream stream)
		{
			using (var reader = new StreamReader(stream))
			{
				Read(reader);
			}
		}

		/// <summary>
		/// Initializes a new instance of the MemoryIni class, with an assembly resource.
		/// </summary>
		/// <param name="assembly">The assembly containing the resource</param>
		/// <param name="resourceName">The name of the manifest resource</param>
		public MemoryIni(Assembly assembly, string resourceName)
		{
			using (var stream = assembly.GetManifestResourceStream(resourceName))
			{
				using (var reader = new StreamReader(stream))
				{
					Read(reader);
				}
			}
		}
		#endregion

		/// <summary>
		/// Returns the settings written back as INI text, encoded as Base64.
		/// </summary>
		public string Base64()
		{
			using (var stream = new MemoryStream())
			{
				// No point using Unicode here: the content is expected to be plain ASCII.
				using (var writer = new StreamWriter(stream, Encoding.ASCII))
				{
					Write(writer);
				}
				// ToArray is called after the writer is disposed so all buffered text has been
				// flushed; MemoryStream still allows ToArray once closed.
				return Convert.ToBase64String(stream.ToArray());
			}
		}

		private void Read(StreamReader reader)
		{
			INISection section = null;
			while (!reader.EndOfStream)
			{
				var line = (reader.ReadLine() ?? string.Empty).Trim();
				if (!string.IsNullOrEmpty(line))
				{
					if (line.StartsWith("[", StringComparison.Ordinal))
					{
						// A missing closing bracket is tolerated, and the name is upper-cased to
						// match the indexer.
						var name = line.Substring(1).ToUpperInvariant();
						if (name.EndsWith("]", StringComparison.Ordinal))
						{
							name = name.Remove(name.Length - 1);
						}
						// A repeated section header merges into the existing section.
						if (!TryGetValue(name, out section))
						{
							section = new INISection();
							Add(name, section);
						}
					}
					else if ((!line.StartsWith(";", StringComparison.Ordinal) && (section != null)))
					{
						var equalPos = line.IndexOf('=');
						// Lines with no "=" or an empty key are skipped; everything after the
						// first "=" is the value.
						if (equalPos > 0)
						{
							// Goes through the section indexer, so keys are stored upper-cased and
							// a repeated key overwrites the earlier value.
							section[line.Substring(0, equalPos)] = line.Substring(equalPos + 1);
						}
					}
				}
			}
		}
		
		private void Write(StreamWriter writer)
		{
			foreach (var sKey in Keys)
			{
				writer.WriteLine("[" + sKey + "]");
				var section = this[sKey];
				foreach (var secKey in section.Keys)
				{
					writer.WriteLine(secKey + "=" + section[secKey]);
				}
				writer.WriteLine();
			}
		}

		public new INISection this[string index]
		{
			get { return base[index.ToUpperInvariant()]; }
			set { base[index.ToUpperInvariant()] = value; }
		}
	}

	/// <summary>
	/// Key-value pairs of one section, with keys stored upper-case so lookups through the indexer
	/// ignore case.
	/// </summary>
	public class INISection : Dictionary<string, string>
	{
		#region Index
		/// <summary>
		/// Indexer allows use of Section["Key"] syntax to get and set entries.
		/// </summary>
		/// <param name="index">The name of the key.</param>
		public new string this[string index]
		{
			get { return base[index.ToUpperInvariant()]; }
			set { base[index.ToUpperInvariant()] = value; }
		}
		#endregion
	}
}
