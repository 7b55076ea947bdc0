/*
 * Describes a named server address the client can connect to. Create makes an endpoint with a
 * random Id. SetDiscoveredEndpoint instead replaces the one static DiscoveredEndpoint, which
 * carries a fixed Id. The URL constants, the default Id, IsDefaultDisabled and DiscoveredEndpoint
 * are all static, so every caller in the process shares them.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace WelreLio.Client.Model
{
    [Table("Endpoints")]
    public class Endpoint : EntityBase
    {
        public static readonly string OLD_PRODUCTION_URL = "https://preview.legacy-service.example/";
        public static readonly string PRODUCTION_URL     = "https://api.service.example/";
        public static readonly string INTERNAL_URL       = "https://internal.api.service.example/";
        public static readonly string PRODUCTION_APP_URL = "https://app.service.example/";


        public static Guid ENDPOINT_DEAULT_CLOUD = Guid.Parse("00000000-0000-0000-0000-000000000002");
        private static readonly Guid DISCOVERED_ENDPOINT_ID = Guid.Parse("00000000-0000-0000-0000-000000000003");

        /// <summary>
        /// Static, so one setting applies to the whole process; nothing in this class reads it.
        /// </summary>
        public static bool IsDefaultDisabled { get; set; }

        public static Endpoint DiscoveredEndpoint { get; private set; }

        /// <summary>
        /// Each call replaces the previous discovered endpoint and reuses the same fixed Id, so
        /// code keyed by Id sees one discovered endpoint rather than a new one per call.
        /// </summary>
        public static void SetDiscoveredEndpoint(string name, string url)
        {
            DiscoveredEndpoint = new Endpoint()
            {
                Id = DISCOVERED_ENDPOINT_ID,
                Name = name,
                Value = url
            };
        }

        public static Endpoint Create(string name, string value)
        {
            return new Endpoint()
            {
                Id    = Guid.NewGuid(),
                Name  = name,
                Value = value
            };
        }

        [Column("Name")]
        public string Name { get; set; }

        [Column("Value")]
        public string Value { get; set; }

        [NotMapped]
        public bool IsEnterprise => Value.IndexOf(".service.example") == -1;

        public static new void BuildModel(bool isSqlite, ModelBuilder modelBuilder)
        {
            var entityTypeBuilder = modelBuilder.Entity<Endpoint>();
            BuildModel(isSqlite, entityTypeBuilder);
        }
    }
}
