INSERT INTO Country (countryId, countryName, countryInternational, countrySelected, countryHasCards) VALUES (1, 'International', 1, 0, 1)
INSERT INTO Country (countryId, countryName, countryInternational, countrySelected, countryHasCards) VALUES (2, 'Portugal', 0, 1, 1)
INSERT INTO Country (countryId, countryName, countryInternational, countrySelected, countryHasCards) VALUES (3, 'Spain', 0, 0, 1)
INSERT INTO Country (countryId, countryName, countryInternational, countrySelected, countryHasCards) VALUES (4, 'United Kingdom', 0, 0, 0)
