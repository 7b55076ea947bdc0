namespace WelreLio.Storage {
	using System;
	using System.IO;
	/// <summary>
	/// Représente l'emplacement d'une source dans l'espace de données dans une source.
	/// </summary>
	public struct DataLocation {
		/// <summary>
		/// Crée un nouvel emplacement à partir du nom spécifié.
		/// </summary>
		/// <param name="names">Parties du nom de l'emplacement.</param>
		/// <returns>L'instance nouvellement créée.</returns>
		public static DataLocation FromName(params string[] names) {
			return CreateLocation(WelreLio.Storage.Model.DataLocationType.Named,names);
		}
		/// <summary>
		/// Crée un nouvel emplacement à partir du chemin du fichier de données spécifié.
		/// </summary>
		/// <param name="dataFilePath">Chemin du fichier de données.</param>
		/// <returns>L'instance nouvellement créée.</returns>
		/// <remarks>
		/// Le cerveau, la source et l'emplacement du chemin sont utilisés pour créer un nouvel emplacement.
		/// </remarks>
		public static DataLocation FromSource(WelreLio.Storage.Model.DataFilePath dataFilePath) {
			return FromSource(
				dataFilePath.BrainId,
				dataFilePath.SourceId,
				dataFilePath.Location
			);
		}
		/// <summary>
		/// Crée un nouvel emplacement à partir des valeurs spécifiées.
		/// </summary>
		/// <param name="brainId">ID du cerveau auquel appartient la source.</param>
		/// <param name="sourceId">ID de la source à laquelle appartient la source.</param>
		/// <param name="location">Nom de la ressource à l'emplacement.</param>
		/// <returns>L'instance nouvellement créée.</returns>
		public static DataLocation FromSource(Guid brainId, Guid sourceId, string location) {
			return new DataLocation(
				WelreLio.Storage.Model.DataLocationType.Source,
				brainId,
				sourceId,
				location
			);
		}
		/// <summary>
		/// Crée un nouvel emplacement représentant un ID de métadonnées à partir du chemin spécifié.
		/// </summary>
		/// <param name="dataFilePath">Chemin du fichier de données.</param>
		/// <returns>L'instance nouvellement créée.</returns>
		public static DataLocation FromMetadataId(WelreLio.Storage.Model.DataFilePath dataFilePath) {
			return new DataLocation(
				WelreLio.Storage.Model.DataLocationType.MetadataSource,
				dataFilePath.BrainId,
				dataFilePath.SourceId,
				dataFilePath.Location
			);
		}
		/// <summary>
		/// Crée un nouvel emplacement à partir des noms de sous-répertoires relatifs au répertoire racine du projet.
		/// </summary>
		/// <param name="directories">Sous-répertoires à inclure dans l'emplacement.</param>
		/// <returns>L'instance nouvellement créée.</returns>
		public static DataLocation FromProjectDirectories(params string[] directories) {
			return CreateLocation(WelreLio.Storage.Model.DataLocationType.ProjectRelative,directories);
		}
		/// <summary>
		/// CreateLocation core
		/// </summary>
		/// <param name="locationType">Brain Data Location Type</param>
		/// <param name="parts">Parts</param>
		/// <returns>Nouvelle intance d'un <see cref="DataLocation"/></returns>
		private static DataLocation CreateLocation(WelreLio.Storage.Model.DataLocationType locationType, string[] parts) {
			try {
				string value = Path.Combine(parts);
				return new DataLocation(locationType, value);
			} catch (ArgumentException exception) {
				Logger.Error(WelreLio.Sys.Logging.LogMessage.Format($"{Decode("", "Õ\u0017Cm^\u0003ÑÃÖ4")}{string.Join(Decode("³·\u0082\u008E", ""), parts)}{Decode("OFL]", "")}{exception}", Array.Empty<object>()), 69);
				return DataLocation.ProviderRoot;
			}
		}
		private static string Decode(string value, string key) {
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = value.ToCharArray();
			for (int i = 0; i < chars.Length; i++) {
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
		/// <summary>
		/// Crée un nouvel emplacement d'identifiant de métadonnées à partir des données de chemins spécifiées.
		/// </summary>
		/// <param name="pathData">Données de chemins.</param>
		/// <returns>L'instance nouvellement créée.</returns>
		public static DataLocation FromPathData(WelreLio.Storage.Model.PathData pathData) {
			return new DataLocation(pathData);
		}
		/// <summary>
		/// Obtient un emplacement représentant l'espace racine du fournisseur de données.
		/// </summary>
		public static readonly DataLocation ProviderRoot = default(DataLocation);
		/// <summary>
		/// Obtient un emplacement représentant l'espace de nom des métadonnées de l'application.
		/// </summary>
		public static readonly DataLocation ApplicationMetadata = new DataLocation(WelreLio.Storage.Model.DataLocationType.Special,Decode("ãÖ\u00A0\u008E¡»\u0088\u0086Áµ\u0092wi=HD[@CO'.!w)\u0004\u0001\u001B\u000F\u00ADÞðÿ±ÖÃÓ", "Áè;Ñ\u008A]÷æÅ"));
		/// <summary>
		/// Obtient un emplacement représentant l'espace racine des sources locales.
		/// </summary>
		public static readonly DataLocation LocalSources = new DataLocation(WelreLio.Storage.Model.DataLocationType.Special,Decode("}XR|7-:4O+\0\u0004\u0018ªÙ÷êÏÒÜÖÙ°ä\u0098»°\u0088\u009EÚ¶bc}6oHJ", "M+Ðß"));
		/// <summary>
		/// Obtient un emplacement représentant l'espace racine des source store.
		/// </summary>
		public static readonly DataLocation SourceStore = new DataLocation(WelreLio.Storage.Model.DataLocationType.Special,Decode("", ":*'?\u0008\u001Cä1º"));
		/// <summary>
		/// Obtient un emplacement représentant l'espace racine des représentations du stockage des succursales.
		/// </summary>
		public static readonly DataLocation BranchStorage = new DataLocation(WelreLio.Storage.Model.DataLocationType.Special,Decode("", "NÂ7#\u0084¯¦·`dÜ\u000C< ¬î6"));
		/// <summary>
		/// Obtient un emplacement représentant l'espace racine des données de configuration du cerveau.
		/// </summary>
		public static readonly DataLocation BrainConfiguration = new DataLocation(WelreLio.Storage.Model.DataLocationType.Special,Decode("ÀóÇëÂÖ×«â\u0090µ\u0093\u008DÁ¤\u0098vcfhBM\\\u0018t'$<*N!\u0001\u0019\u0018æø¿èñÁ", "E\u00ADe<¿ê¾ç"));
		/// <summary>
		/// Obtient un emplacement représentant l'espace racine des données des journaux.
		/// </summary>
		public static readonly DataLocation Logs = new DataLocation(WelreLio.Storage.Model.DataLocationType.Special,Decode("qDVx3)&8s'\u0004\0\u001C®ÕëæóÖØÒÝÌè\u0084·´\u008C\u009AÞ²\u0086rhfuCEv^R b#4\u0006", "H/O^F¯"));
		/// <summary>
		/// Obtient un emplacement représentant l'espace racine des répertoires de fournisseurs utilisés comme point de sauvegarde.
		/// </summary>
		public static readonly DataLocation Backups = new DataLocation(WelreLio.Storage.Model.DataLocationType.Special,Decode("\u0084¿»§\u009E\u0092\u0093l'Sxl@\u0002a_2':$>\u0001\u0018\\0ãèàæ²óÆÐÛÚ®¢¸¿\u0087\u009BÞ\u0087\u0090a", "ÉÂ\u0094¯Þ1L\u0015?ù"));
		/// <summary>
		/// Obtient un emplacement représentant l'espace racine des transferts effectués par les mappages.
		/// </summary>
		public static readonly DataLocation MappingTransfers = new DataLocation(WelreLio.Storage.Model.DataLocationType.Special,Decode("gR$\n=74\nE1\u0016òâ\u00A0ÇùÐÅÄÊÜ£¾ú\u0092\u0081\u0086\u009E\u0084ÐO~DiK_QC[k<==", "ñD\u009E^\u0080¥ë5®uù"));
		/// <summary>
		/// Obtient un emplacement représentant l'espace racine des transferts d'espaces de données effectués par les opérations de données.
		/// </summary>
		public static readonly DataLocation DataOperationTransfers = new DataLocation(WelreLio.Storage.Model.DataLocationType.Special,Decode("ËÎÈöÉ£\u00A0¾ù\u009D\u008A\u009E\u0096ÔPlcxkWOVIo\u0001,93\u0017E:\u0018óÉááùÐ\u0084ÁÖØ", "ìÐÖ\u000Boáõ"));
		/// <summary>
		/// Obtient un emplacement représentant l'espace racine des réponses aux requêtes du mappage.
		/// </summary>
		public static readonly DataLocation MappingQueryResponses = new DataLocation(WelreLio.Storage.Model.DataLocationType.Special,Decode("FqEe\\TU-d\u00127-\u0003C&\u001EñæååýÀß\u009Dó¢§¡¥ó¬\u008A\u0081¼wmab3TEU", "Â<Ú8l\u008Fù\u000BO"));
		/// <summary>
		/// Permet de savoir si l'emplacement est de type racine du fournisseur.
		/// </summary>
		public bool IsProviderRoot {
			get {
				return LocationType==WelreLio.Storage.Model.DataLocationType.ProviderRoot;
			}
		}
		/// <summary>
		/// Obtient ou définit un indicateur permettant de savoir si l'emplacement représente un ID de métadonnées.
		/// </summary>
		public bool IsMetadataId {
			get;
			set;
		}
		/// <summary>
		/// Obtient ou définit le type d'emplacement.
		/// </summary>
		public WelreLio.Storage.Model.DataLocationType LocationType {
			get;
			set;
		}
		/// <summary>
		/// Obtient ou définit le nom de l'emplacement.
		/// </summary>
		public string Name {
			get;
			set;
		}
		/// <summary>
		/// Obtient ou définit le ID du cerveau auquel appartient la source.
		/// </summary>
		public Guid? BrainId {
			get;
			set;
		}
		/// <summary>
		/// Obtient ou définit le ID engendré par la source qui appartient au cerveau.
		/// </summary>
		public Guid? SourceId {
			get;
			set;
		}
		/// <summary>
		/// Crée un emplacement à partir d'un type et d'une valeur.
		/// </summary>
		/// <param name="locationType">type de l'emplacement</param>
		/// <param name="value">valeur de l'emplacement</param>
		private DataLocation(WelreLio.Storage.Model.DataLocationType locationType,string value) {
			LocationType = locationType;
			Name = value;
			BrainId = default(Guid?);
			SourceId = default(Guid?);
			IsMetadataId = false;
		}
		/// <summary>
		/// Constructeur par defaut d'un emplacement
		/// </summary>
		/// <param name="locationType">type de l'emplacement</param>
		/// <param name="brainId">id du cerveau</param>
		/// <param name="sourceId">id de la source</param>
		/// <param name="name">nom de l'emplacement</param>
		private DataLocation(WelreLio.Storage.Model.DataLocationType locationType,Guid brainId,Guid sourceId,string name) {
			LocationType = locationType;
			Name = name;
			BrainId = new Guid?(brainId);
			SourceId = new Guid?(sourceId);
			IsMetadataId = false;
		}
		/// <summary>
		/// Permet de contruire l'identifiant des metadonnees a partir d'un <see cref="WelreLio.Storage.Model.PathData"/>
		/// </summary>
		/// <param name="pathData">Données de chemins.</param>
		private DataLocation(WelreLio.Storage.Model.PathData pathData) {
			LocationType = WelreLio.Storage.Model.DataLocationType.MetadataIdentifier;
			Name = null;
			BrainId = new Guid?(pathData.BrainId);
			SourceId = new Guid?(pathData.Id);
			IsMetadataId = false;
		}
		private static readonly WelreLio.Sys.Logging.ILogger Logger = WelreLio.Sys.Logging.LogManager.GetLogger(Decode("ePZ\u0004?52\u000CG3\u0018\u000Cà¢Ú÷ÀÏÊäØµ¾·ª\u0094", ""));
	}
}
